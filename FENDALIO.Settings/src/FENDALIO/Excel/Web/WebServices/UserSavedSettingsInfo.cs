/*
 * Holds one saved-settings record: its properties map to data columns through Column, and the
 * class can be XML-serialized in a web-service namespace. ToString shows Name.
 */
using System;
using System.Xml.Serialization;
using FENDALIO.Utilities.Data;

namespace FENDALIO.Excel.Web.WebServices
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "https://settings.example/DotNet/Excel/SettingsWebService")]
    public class UserSavedSettingsInfo
    {
        [Column("userId")]
        public int UserId { get; set; }
        [Column("officeUserGroupId")]
        public int OfficeUserGroupId { get; set; }
        /// <summary>
        /// Because of XmlIgnore, CreatedDateTicks is the only serialized form of the date. Reading
        /// rebuilds the date from ticks, so 0 gives DateTime.MinValue and Kind comes back
        /// Unspecified.
        /// </summary>
        [XmlIgnore]
        [Column("createdDate")]
        public DateTime CreatedDate
        {
            get { return new DateTime(CreatedDateTicks); }
            set { CreatedDateTicks = value.Ticks; }
        }
        public long CreatedDateTicks { get; set; }
        [Column("isAutoBackup")]
        public bool IsAutoBackup { get; set; }
        [Column("userSavedSettingsName")]
        public string Name { get; set; }
        [Column("userSavedSettingsId")]
        public int UserSavedSettingsId { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
