using FENDALIO.Linking;
using FENDALIO.PowerPointWrappers;
using FENDALIO.SystemConfiguration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace FENDALIO.PowerPointLinking
{
  /// <summary>
  /// Holds every link record stored on one shape, persisted as a single CIQLINKSET XML tag.
  /// </summary>
  [Serializable]
  public class LinkInfoSet : List<FENDALIO.Linking.LinkInfo>
  {
    public const string TagName = "CIQLINKSET";

    public LinkInfoSet()
    {
    }

    /// <summary>
    /// Loads the set from the shape's tag. Records without a destination id get one here and are
    /// written back at once, so ids stay stable across later loads.
    /// </summary>
    public LinkInfoSet(ShapeWrapper shape)
    {
      string liString = shape.GetTag(TagName);

      using (new CultureContext(Cultures.EnUsCulture))
      {
        XmlDocument lisDoc = new XmlDocument();
        // Throws if the tag is empty or not well-formed XML; the root element's children are taken
        // as the link records.
        lisDoc.LoadXml(liString);
        bool shapeModified = false;

        foreach (var li in lisDoc.ChildNodes[0].ChildNodes)
        {
          LinkInfo linkInfo = new LinkInfo(((XmlNode)li).OuterXml);

          if (linkInfo.DestinationId == -1)
          {
            linkInfo.GenerateDestinationId();
            shapeModified = true;
          }

          Add(linkInfo);
        }

        // Rewrites the tag only when an id was generated, so a plain read leaves the shape
        // untouched.
        if (shapeModified)
          shape.SetTag(TagName, this.ToString());
      }
    }

    public override string ToString()
    {
      XmlDocument doc = new XmlDocument();

      // Serializes under en-US so numbers and dates in the records come out the same whatever the
      // user's culture.
      using (new CultureContext(Cultures.EnUsCulture))
      {
        StringBuilder liSetString = new StringBuilder();
        liSetString.Append("<CIQLINKSET>");

        foreach (LinkInfo linkInfo in this)
        {
          liSetString.Append(linkInfo.ToString());
        }

        liSetString.Append("</CIQLINKSET>");
        // Reparsing the built string fails fast if any record emits malformed XML, and returns it
        // in normalized form.
        doc.LoadXml(liSetString.ToString());
      }

      return doc.OuterXml;
    }

    /// <summary>
    /// Deep copy: each record is cloned, so editing the copy never changes this set.
    /// </summary>
    public LinkInfoSet Clone()
    {
      LinkInfoSet clone = new LinkInfoSet();

      foreach (LinkInfo li in this)
      {
        clone.Add(li.Clone());
      }

      return clone;
    }

    /// <summary>
    /// Shifts positions of indices (both Start and End) in link infos residing starting at specified linkInfo set index.
    /// </summary>
    /// <param name="startingIndex">Link infos starting at this index will be shifted (their positions will be changed to account for shifting indices).</param>
    /// <param name="shiftAmount">Signed amount to shift; negative amount will shift back (to the left), positive amount will shift forward (to the right).
    /// Use negative shift amount if a text in the destination was deleted, and positive when a text was inserted.</param>
    /// <returns>Clone of the linkInfoset whose positions were shifted according to rules above.
    /// NOTE that the original set position values (indices) are not changed (i.e. no side effects).</returns>
    public LinkInfoSet ShiftClone(int startingIndex, int shiftAmount)
    {
      LinkInfoSet clone = new LinkInfoSet();

      // Records before startingIndex are copied unchanged; startingIndex must not exceed Count.
      // Example: positions 5, 12, 20 with startingIndex 1 and shift -3 give 5, 9, 17.
      for (int i = 0; i < startingIndex; i++)
      {
        clone.Add(this[i].Clone());
      }

      for (int i = startingIndex; i < this.Count; i++)
      {
        LinkInfo li = this[i].Clone();
        li.Position += shiftAmount;
        clone.Add(li);
      }

      return clone;
    }
  }
}
