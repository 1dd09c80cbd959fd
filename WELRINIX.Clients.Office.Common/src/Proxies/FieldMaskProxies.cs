namespace WELRINIX.Clients.Office.Common.Proxies
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Request sent to the Field Mask Service.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "FieldMaskRequest", Namespace = "http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.FieldMask")]
    public class FieldMaskRequest : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private string[] entityIdentifiersField;

        [OptionalField]
        private EntityFieldMaskType fieldMaskTypeField;

        [OptionalField]
        private string keyPerspectiveField;

        public FieldMaskRequest()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }

        [DataMember]
        public string[] entityIdentifiers
        {
            get
            {
                return this.entityIdentifiersField;
            }
            set
            {
                if (!object.ReferenceEquals(this.entityIdentifiersField, value))
                {
                    this.entityIdentifiersField = value;
                    this.RaisePropertyChanged("entityIdentifiers");
                }
            }
        }

        [DataMember]
        public EntityFieldMaskType fieldMaskType
        {
            get
            {
                return this.fieldMaskTypeField;
            }
            set
            {
                if (!this.fieldMaskTypeField.Equals(value))
                {
                    this.fieldMaskTypeField = value;
                    this.RaisePropertyChanged("fieldMaskType");
                }
            }
        }

        [DataMember]
        public string keyPerspective
        {
            get
            {
                return this.keyPerspectiveField;
            }
            set
            {
                if (!object.ReferenceEquals(this.keyPerspectiveField, value))
                {
                    this.keyPerspectiveField = value;
                    this.RaisePropertyChanged("keyPerspective");
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// How the field masks of several entities are combined.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
        [DataContract(Name = "FieldMaskRequest.EntityFieldMaskType", Namespace = "http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.FieldMask")]
        public enum EntityFieldMaskType : int
        {
            [EnumMember]
            NotSet = 0,

            [EnumMember]
            Union = 1,

            [EnumMember]
            Intersection = 2,
        }
    }

    /// <summary>
    /// Response returned by the Field Mask Service.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "FieldMaskResponse", Namespace = "http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.FieldMask")]
    public class FieldMaskResponse : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private string errorField;

        [OptionalField]
        private string fieldMaskGroupStringField;

        [OptionalField]
        private string largeFieldMaskGroupStringField;

        public FieldMaskResponse()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }

        [DataMember(EmitDefaultValue = false)]
        public string error
        {
            get
            {
                return this.errorField;
            }
            set
            {
                if (!object.ReferenceEquals(this.errorField, value))
                {
                    this.errorField = value;
                    this.RaisePropertyChanged("error");
                }
            }
        }

        [DataMember]
        public string fieldMaskGroupString
        {
            get
            {
                return this.fieldMaskGroupStringField;
            }
            set
            {
                if (!object.ReferenceEquals(this.fieldMaskGroupStringField, value))
                {
                    this.fieldMaskGroupStringField = value;
                    this.RaisePropertyChanged("fieldMaskGroupString");
                }
            }
        }

        [DataMember]
        public string largeFieldMaskGroupString
        {
            get
            {
                return this.largeFieldMaskGroupStringField;
            }
            set
            {
                if (!object.ReferenceEquals(this.largeFieldMaskGroupStringField, value))
                {
                    this.largeFieldMaskGroupStringField = value;
                    this.RaisePropertyChanged("largeFieldMaskGroupString");
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
