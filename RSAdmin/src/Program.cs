/*
 * Starts the application. Main registers the service address from the settings with
 * ServiceRedirect, enables visual styles, runs MainForm until it closes, and then shuts the PC
 * down if UIContext.shutdownPC was set in the meantime. DoTest puts a FolderInfo into an
 * object-typed DataTable column, reaches the internal System.Data DataStorage type by reflection
 * to create storage for that column, and then tries to XML-serialize the table inside a DataSet.
 */
using System;
using System.Windows.Forms;
using System.IO;
using RS.Admin.Code;
using System.Data;
using System.Xml.Serialization;

namespace RS.Admin
{
    static class Program
    {

        private static void DoTest()
        { 
            FolderInfo fi = new FolderInfo();

            DataTable dt = new DataTable();
            DataColumn dc = dt.Columns.Add("ID", typeof(int));
            dc.AutoIncrement = true;
            dc.AutoIncrementSeed = 1;
            dt.PrimaryKey = new DataColumn[] { dc };

            dt.Columns.Add("dataItem", typeof(object));

            DataRow dr = dt.NewRow();

            dr["dataItem"] = fi;

            dt.Rows.Add(dr);

            // throwOnError and ignoreCase are both true, so a missing type throws
            // TypeLoadException instead of returning null.
            Type dataStorageType = Type.GetType("System.Data.Common.DataStorage, System.Data, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089", true, true);

            System.Reflection.MethodInfo[] methods = dataStorageType.GetMethods();
            System.Reflection.MethodInfo createStorage = null;
            foreach (System.Reflection.MethodInfo m in methods)
            {
                if (m.Name == "CreateStorage")
                {
                    createStorage = m;
                    break;
                }
            }

            // CreateStorage is static, so it is invoked with a null target, passing the object
            // column and its DataType.
            object storage = createStorage.Invoke(null, new object[] { dt.Columns[1], dt.Columns[1].DataType });

            methods = storage.GetType().GetMethods();

            foreach (System.Reflection.MethodInfo m in methods)
            {
                if (m.Name == "ConvertObjectToXml")
                {
                    break;
                }
            }

            // Any serialization failure is caught and written to the console instead of ending the
            // test.
            try
            {
               XmlSerializer xs = new XmlSerializer(typeof(DataSet));   
               MemoryStream ms = new MemoryStream();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                xs.Serialize( ms, ds);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ServiceRedirect.Register(Properties.Settings.Default.ServiceAddress);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());

            // Checked only after Application.Run returns, that is, once the main form has closed.
            if (UIContext.shutdownPC)
            {
                Util.ShutdownPC();
            }
        }
    }
}
