/*
 * Shows read-only, borderless rich text that fills the control. The text is loaded from a manifest
 * resource of the assembly of the control's runtime type. Markers such as [Product] in the loaded
 * RTF are then replaced with the values of the matching assembly attributes. Setting
 * RtfResourceName to null clears the text. Clicked links are opened through the shell, and
 * failures are traced and shown in a message box.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace SELDANOR.Admin.Controls
{
	/// <summary>
	/// A label-like control that is constructed with Rich Text (RTF)
	/// loaded at design time.
	/// </summary>
	public class RichTextLabel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.RichTextBox RichTextBox1;
		private System.ComponentModel.Container components = null;
		private string _RtfResourceName;
		/// <summary>
		/// Built on first access through AttrMap and then shared by all instances.
		/// </summary>
		private static Hashtable _AttrMap;

		public RichTextLabel()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.RichTextBox1 = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// RichTextBox1
			// 
			this.RichTextBox1.BackColor = System.Drawing.SystemColors.Control;
			this.RichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.RichTextBox1.CausesValidation = false;
			this.RichTextBox1.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.RichTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RichTextBox1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.RichTextBox1.Location = new System.Drawing.Point(0, 0);
			this.RichTextBox1.Name = "RichTextBox1";
			this.RichTextBox1.ReadOnly = true;
			this.RichTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.RichTextBox1.Size = new System.Drawing.Size(150, 150);
			this.RichTextBox1.TabIndex = 1;
			this.RichTextBox1.TabStop = false;
			this.RichTextBox1.Text = "";
			this.RichTextBox1.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.RichTextBox1_LinkClicked);
			// 
			// RichTextLabel
			// 
			this.Controls.Add(this.RichTextBox1);
			this.Name = "RichTextLabel";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Border Style displayed around control.
		/// </summary>
		[Category("Appearance")]
		public BorderStyle BorderStyle
		{
			get
			{
				return RichTextBox1.BorderStyle;
			}
			set
			{
				RichTextBox1.BorderStyle = value;
			}
		}

		/// <summary>
		/// Resource Assembly Name (from project Build Property sheet)
		/// containing RTF resource to load.
		/// </summary>
		[Editor("QuabeTro.Windows.Forms.RichTextLabel.Design.RtfResourceNameEditor",
			 "System.Drawing.Design.UITypeEditor")]
		public string RtfResourceName
		{
			get
			{
				return _RtfResourceName;
			}
			set
			{
				if (value == null)
				{
					RichTextBox1.Rtf = "";
					_RtfResourceName = null;
				}
				else
				{
					// The runtime type's assembly is used, so a derived class declared elsewhere
					// loads resources from its own assembly; value must be the exact manifest
					// name.
					Assembly assm = this.GetType().Assembly;
					Stream stm = assm.GetManifestResourceStream(value);
					// A missing resource throws before _RtfResourceName changes, so the previous
					// text and name stay.
					if (stm == null)
						throw new System.ArgumentException("RTF resource \'" + value + "\' doesn't exist.");
					_RtfResourceName = value;
					try
					{
						RichTextBox1.LoadFile(stm, RichTextBoxStreamType.RichText);
					}
					finally
					{
						// The stream is closed even if LoadFile throws; in that case no
						// substitution runs, although the new name is already stored.
						stm.Close();
					}

					DoRtfSubstitutions(assm);
				}
			}
		}

		private void DoRtfSubstitutions(Assembly assm)
		{
			try
			{
				// Only markers present in the current RTF trigger an attribute lookup; any
				// exception stops the remaining substitutions and is only traced.
				foreach (DictionaryEntry e in AttrMap)
				{
					if (RichTextBox1.Rtf.IndexOf((string)e.Key) >= 0)
						DoSingleRtfSubstitution(assm, (string)e.Key, e);
				}
			}
			catch (System.Exception ex)
			{
				Trace.Write(ex.ToString());
			}
		}

		private void DoSingleRtfSubstitution(Assembly assm, string substitutionString, DictionaryEntry e)
		{
			// Attributes are read with inherit true and only the first match is used. If the
			// assembly lacks the attribute, the marker text stays as written.
			object[] attrs = assm.GetCustomAttributes(((AttrMapEntry)e.Value).AttrType, true);
			if (attrs != null && attrs.Length > 0)
			{
				string s = (string)((AttrMapEntry)e.Value).AttrProp.GetValue(attrs[0], null);
				// Replace swaps every occurrence of the marker, and assigning Rtf makes the box
				// parse the whole document again.
				RichTextBox1.Rtf = RichTextBox1.Rtf.Replace(substitutionString, s);
			}
		}

		/// <summary>
		/// Maps markers in RTF to assembly attribute value. 
		/// </summary>
		private class AttrMapEntry
		{
			public Type AttrType;
			public PropertyInfo AttrProp;

			public AttrMapEntry(Type attrType, string propName)
			{
				AttrType = attrType;
				AttrProp = attrType.GetProperty(propName, BindingFlags.Instance | BindingFlags.Public);
			}
		}

		/// <summary>
		/// Maps markers in RTF to assembly attribute value. 
		/// </summary>
		private static Hashtable AttrMap
		{
			get
			{
				if (_AttrMap == null)
				{
					_AttrMap = new Hashtable();
					_AttrMap.Add(@"[Product]", new AttrMapEntry(typeof(AssemblyProductAttribute), "Product"));
					_AttrMap.Add(@"[Title]", new AttrMapEntry(typeof(AssemblyTitleAttribute), "Title"));
					_AttrMap.Add(@"[Copyright]", new AttrMapEntry(typeof(AssemblyCopyrightAttribute), "Copyright"));
					_AttrMap.Add(@"[Company]", new AttrMapEntry(typeof(AssemblyCompanyAttribute), "Company"));
				}
				return _AttrMap;
			}
		}

		private void RichTextBox1_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			try
			{
				// With UseShellExecute the link text is handed to the shell, which picks the
				// handler for it.
				ProcessStartInfo psi = new ProcessStartInfo(e.LinkText);
				psi.UseShellExecute = true;
				Process.Start(psi);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				// The message box caption is Application.ProductName.
				System.Windows.Forms.MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
	}
}
