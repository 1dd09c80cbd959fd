/*
 * Holds one form's saved settings as a list of string key/value pairs, plus nested collections for
 * child controls. It is shaped for XmlSerializer, with the form id stored as an attribute.
 */
using System.Collections.Generic;
using FENDALIO.Logging;
using System.Linq;
using System.Xml.Serialization;
using System;

namespace LanbeLio.OfficeFormula.UI.Windows.Sticky
{
   [System.Serializable]
   public class FormPropertyCollection : IPropertyCollection
   {
      public class Property
      {
         public Property( string key, string value )
         {
            Key = key;
            Value = value;
         }

         /// <summary>
         /// XmlSerializer needs this parameterless constructor to create entries when reading.
         /// </summary>
         public Property()
         {
            
         }
         [XmlElement("Key")]
         public string Key;
         [XmlElement("Value")]
         public string Value;
      }

      public FormPropertyCollection(string formId)
      {
         Properties = new List<Property>();
         this.Controls = new List<FormPropertyCollection>();
         FormId = formId;
         _hasSetStickyProperties = false;
      }

      /// <summary>
      /// Used by XmlSerializer. It leaves both lists unset, so after loading they hold only what
      /// the XML supplied.
      /// </summary>
      public FormPropertyCollection()
      {
          
      }

      [XmlAttribute(AttributeName="id")]
      public string FormId { get; set; }

      /// <summary>
      /// This field is not serialized, so a collection loaded from disk reports false until
      /// SetProperty is called.
      /// </summary>
      private bool _hasSetStickyProperties;

      public bool HasSetProperties
      {
         get { return _hasSetStickyProperties; }
      }

      public void SetProperty( string key, string value )
      {
         _hasSetStickyProperties = true;
         // Keys match by exact string equality and only the first match is updated. Calling
         // SetProperty("FormHeight", "300") twice leaves a single entry.
         Property p = Properties.FirstOrDefault( a => a.Key == key );
         if( p != null )
         {
            p.Value = value;
         }
         else
         {
            Properties.Add( new Property( key, value ));
         }
      }

      public string GetProperty( string key )
      {
         Property p = Properties.FirstOrDefault( a => a.Key == key );
         return p != null ? p.Value : null;
      }

      [XmlElement( Type=typeof(Property), ElementName = "Property")]
      public List<Property> Properties;
      [XmlElement(Type=typeof(FormPropertyCollection), ElementName="Control")]
      public List<FormPropertyCollection> Controls;
   }
}
