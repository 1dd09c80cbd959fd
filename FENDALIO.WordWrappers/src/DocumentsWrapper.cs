/*
 * Wraps Word's open-documents collection and supports counting, creating a blank document or one
 * based on a file, opening a file, zero-based indexing and enumeration. Every document handed back
 * is a DocumentWrapper built by its pooled CreateWrapper factory from the COM document Word
 * returns.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using Word = Microsoft.Office.Interop.Word;
using System.Collections;
using FENDALIO.ComWrappers;
using System.IO;
using MITEZA.Localization;

namespace FENDALIO.WordWrappers
{
  public class DocumentsWrapper : FENDALIO.ComWrappers.ComWrapper<Word.Documents>, IEnumerable<DocumentWrapper>, IEnumerableComWrapper<DocumentWrapper>
  {
    public static DocumentsWrapper CreateWrapper(Documents wrappedObject)
    {
      var poolObject = WrapperPoolsManager.GetWrapper(typeof(DocumentsWrapper)) as DocumentsWrapper;
      if (poolObject != null)
      {
        poolObject.Initialize(wrappedObject);
        return poolObject;
      }
      return new DocumentsWrapper(wrappedObject);
    }

    private DocumentsWrapper(Documents wrappedObject)
      : base(wrappedObject)
    { }

    public ApplicationWrapper Application
    {
      get
      {
        return ApplicationWrapper.CreateWrapper(WrappedObject.Application);
      }
    }

    public int Count
    {
      get { return WrappedObject.Count; }
    }

    public DocumentWrapper AddNewDocument()
    {
      return DocumentWrapper.CreateWrapper(WrappedObject.Add());
    }

    public DocumentWrapper AddDocumentUsingTemplate(string templateFilePath)
    {
      // The extension check runs on the path as given, before environment variables are expanded,
      // so the extension must be visible in the raw string; "%APPDATA%\a.dotx" passes. The
      // accepted extensions include .doc and .docx, not only template types.
      if (!IsWordTemplateFile(templateFilePath))
      {
        throw new ArgumentException(string.Format(ResourceStrings.Word_MustBeCalledWithTemplate, templateFilePath));
      }

      templateFilePath = Environment.ExpandEnvironmentVariables(templateFilePath);

      // Type.Missing leaves Word's other Add arguments at their defaults.
      object missing = Type.Missing;
      return DocumentWrapper.CreateWrapper(this.WrappedObject.Add(templateFilePath, missing, missing, missing));
    }

    private static bool IsWordTemplateFile(string fullFileName)
    {
      // The comparison is case-insensitive, so ".DOCX" is accepted.
      string fileExtension = Path.GetExtension(fullFileName);
      List<string> wordTemplateExts = new List<string>()
      {
        ".doc", ".docx", ".dot", ".dotx", ".docm", ".dotm"
      };

      // A path with no extension yields an empty string, which matches nothing and returns false.
      if (wordTemplateExts.Exists(ext => string.Equals(ext, fileExtension, StringComparison.OrdinalIgnoreCase)))
        return true;
      return false;
    }

    public DocumentWrapper Open(string filePath, bool readOnly)
    {
      object missing = Type.Missing;
      // Only FileName and ReadOnly are set; Type.Missing fills every other optional Open argument.
      return DocumentWrapper.CreateWrapper(WrappedObject.Open(filePath, missing, readOnly
        , missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing));
    }

    public DocumentWrapper this[int index]
    {
      // Index 0 is the first document, Word's item 1; the index is not checked against Count here.
      get { return DocumentWrapper.CreateWrapper(WrappedObject[index + 1]); }
    }

    public new IEnumerator<DocumentWrapper> GetEnumerator()
    {
      return new ComWrapperEnumerator<DocumentWrapper>(this);
    }

    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }
  }
}
