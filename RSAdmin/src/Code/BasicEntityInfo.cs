/*
 * Base class for the serializable entity records, holding the name, description, upload time and
 * size that every entity shares. Subclasses supply the URL and the entity kind. SearchIdentity and
 * AssignFrom are virtual so subclasses can extend matching and copying with their own fields.
 */
using System;
using System.Xml.Serialization;

namespace RS.Admin.Code
{
    [Serializable]
    public abstract class BasicEntityInfo : IEntityInfo
    {
        private string name;
        private string description;
        private DateTime uploadTime;
        private int size;

        public abstract string Url { get; set; }

        protected abstract EntityInfoType GetEntityType();

        public BasicEntityInfo()
        {
            this.uploadTime = DateTime.MinValue;
        }

        /// <summary>
        /// Chains to the full constructor with DateTime.MinValue, so records built this way carry
        /// the same upload time as ones from the parameterless constructor.
        /// </summary>
        public BasicEntityInfo(string name, string description, int size)
            : this(name, description, DateTime.MinValue, size)
        {
        }

        public BasicEntityInfo(string name, string description, DateTime uploadTime, int size)
        {
            this.name = name;
            this.description = description;
            this.uploadTime = uploadTime;
            this.size = size;
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Description
        {
            get { return description; }
            set { this.description = value; }
        }

        /// <summary>
        /// This property is computed and has no setter, so it is excluded from XML serialization
        /// and always reflects the subclass override.
        /// </summary>
        [XmlIgnore]
        public EntityInfoType EntityType
        {
            get { return GetEntityType(); }
        }

        /// <summary>
        /// Matches when either the name or the description contains the text, as decided by
        /// Util.StringContains.
        /// </summary>
        public virtual bool SearchIdentity(string text)
        {
            return Util.StringContains(name, text, true) || Util.StringContains(description, text, true);
        }

        /// <summary>
        /// A null source leaves this instance unchanged. Otherwise all four base fields are
        /// overwritten, and subclasses call this before copying their own fields.
        /// </summary>
        public virtual void AssignFrom(BasicEntityInfo source)
        {
            if (source != null)
            {
                this.uploadTime = source.uploadTime;
                this.description = source.description;
                this.name = source.name;
                this.size = source.size;
            }
        }

        public DateTime UploadTime
        {
            get { return uploadTime; }
            set { uploadTime = value; }
        }

        public int Size
        {
            get { return size; }
            set { size = value; }
        }
	
	}
}
