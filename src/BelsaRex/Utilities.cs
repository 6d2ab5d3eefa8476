/*
 * Gives COM clients file utilities: setting and reading file timestamps, hashing a file, and
 * detecting or converting a file's text encoding. Each bool-returning method clears RetObjErr,
 * returns true or false, and leaves any error text in RetObjErr and any result in a property. A
 * caller therefore invokes the method first and then reads properties such as CreationDate,
 * GetHashFile256Result or GetFileEncodingResult. SetFileEncoding chains detection, a lookup in the
 * encoding table built by the constructor, and a full read and rewrite of the file.
 */
using OpenPop.Mime;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
namespace BelsaRex
{
  /// <summary>
  /// One instance carries state between calls (last error, last path, results), so each result
  /// property reflects whichever call ran most recently.
  /// </summary>
  [Guid("6A847945-0798-46E1-B6A5-2D4DBB9C2294"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), Description("Utilitaire fichier")]
  public class Utilities
  {
    /// <summary>
    /// Each Value matches a string GetFileEncoding can write to GetFileEncodingResult. Only UTF8
    /// and ANSI have EnableForSet, so they are the only targets SetFileEncoding accepts.
    /// </summary>
    public Utilities()
    {
      _EncodingItems.Add(new Utils.EncodingItem
      {
        Text = "",
        Value = "NOTREAD",
        EnableForSet = false,
        Encoding = null
      });
      _EncodingItems.Add(new Utils.EncodingItem
      {
        Text = "Utf-8",
        Value = "UTF8",
        EnableForSet = true,
        Encoding = new UTF8Encoding()
      });
      // As a read source, File.ReadAllText still recognises the file's BOM. As a write target,
      // this encoder, like the UTF8 entry's, emits no BOM.
      _EncodingItems.Add(new Utils.EncodingItem
      {
        Text = "Utf-8-BOM",
        Value = "UTF8BOM",
        EnableForSet = false,
        Encoding = new UTF8Encoding()
      });
      _EncodingItems.Add(new Utils.EncodingItem
      {
        Text = "Ansi",
        Value = "ANSI",
        EnableForSet = true,
        Encoding = CodePagesEncodingProvider.Instance.GetEncoding(1252)
      });
      _EncodingItems.Add(new Utils.EncodingItem
      {
        Text = "Unknown",
        Value = "UNKNOWN",
        EnableForSet = false,
        Encoding = null
      });
    }
    private string _RetObjErr;
    public string RetObjErr
    {
      get => _RetObjErr;
      set => _RetObjErr = value;
    }

    private string _GetHashFile256Result;
    private List<Utils.EncodingItem> _EncodingItems = new List<Utils.EncodingItem>();
    [ComVisible(false)]
    public List<Utils.EncodingItem> EncodingItems
    {
      get => _EncodingItems;

      private set => _EncodingItems = value;
    }
    [ComVisible(true)]
    public string LastFileProcessed
    {
      get;
      set;
    }
    [ComVisible(true)]
    public bool SetFileCreationDate(string filePath, DateTime newDate)
    {
      _RetObjErr = "";
      LastFileProcessed = filePath;
      try
      {
        File.SetCreationTime(filePath, newDate);
      }
      catch(Exception e)
      {
        _RetObjErr = e.Message;
        return false;
      }
      return true;
    }
    [ComVisible(true)]
    public bool SetFileCreationUtcDate(string filePath, DateTime newDate)
    {
      _RetObjErr = "";
      LastFileProcessed = filePath;
      try
      {
        File.SetCreationTimeUtc(filePath, newDate);
      }
      catch(Exception e)
      {
        _RetObjErr = e.Message;
        return false;
      }
      return true;
    }    
    [ComVisible(true)]
    public bool SetFileModifiedDate(string filePath, DateTime newDate)
    {
      _RetObjErr = "";
      LastFileProcessed = filePath;
      try
      {
        File.SetLastWriteTime(filePath, newDate);
      }
      catch(Exception e)
      {
        _RetObjErr = e.Message;
        return false;
      }
      return true;
    }
    [ComVisible(true)]
    public bool SetFileModifiedUtcDate(string filePath, DateTime newDate)
    {
      _RetObjErr = "";
      LastFileProcessed = filePath;
      try
      {
        File.SetLastWriteTimeUtc(filePath, newDate);
      }
      catch(Exception e)
      {
        _RetObjErr = e.Message;
        return false;
      }
      return true;
    }
    [ComVisible(true)]
    public DateTime CreationDate
    {
      get;
      set;
    }

    [ComVisible(true)]
    public DateTime ModifiedDate
    {
      get;
      set;
    }

    [ComVisible(true)]
    public DateTime LastAccessDate
    {
      get;
      set;
    }

    [ComVisible(true)]
    public DateTime CreationUtcDate
    {
      get;
      set;
    }

    [ComVisible(true)]
    public DateTime ModifiedUtcDate
    {
      get;
      set;
    }

    [ComVisible(true)]
    public DateTime LastAccessUtcDate
    {
      get;
      set;
    }

    [ComVisible(true)]
    public bool GetFileDate(string filePath)
    {
      _RetObjErr = "";
      LastFileProcessed = filePath;
      if(!File.Exists(filePath))
      {
        _RetObjErr = filePath + " not found.";
        return false;
      }
      try
      {
        CreationDate = File.GetCreationTime(filePath);
        ModifiedDate = File.GetLastWriteTime(filePath);
        LastAccessDate = File.GetLastAccessTime(filePath);
        CreationUtcDate = File.GetCreationTimeUtc(filePath);
        ModifiedUtcDate = File.GetLastWriteTimeUtc(filePath);
        LastAccessUtcDate = File.GetLastAccessTimeUtc(filePath);
      }
      catch(Exception e)
      {
        _RetObjErr = e.Message;
        return false;
      }
      return true;
    }
    public string GetHashFile256Result
    {
      get => _GetHashFile256Result;
      set => _GetHashFile256Result = value;
    }
    [ComVisible(true)]
    public bool GetHashFile256(string filePath)
    {
      _RetObjErr = "";
      _GetHashFile256Result = "";
      LastFileProcessed = filePath;
      try
      {
        Utils.Hasher hasher = new Utils.Hasher();
        _GetHashFile256Result = hasher.HashToSha256(filePath).ToString();
      }
      catch(Exception e)
      {
        _RetObjErr = e.Message;
        return false;
      }
      return true;
    }
    [ComVisible(false)]
    public Encoding GetFileEncodate(string path, out bool withBOM)
    {
      if(!File.Exists(path))
      {
        throw new Exception("Bad Path");
      }
      byte[] bytes = File.ReadAllBytes(path);
      return GetEncodate(bytes, out withBOM);
    }
    [ComVisible(false)]
    public Encoding GetEncodate(byte[] bytes, out bool withBOM)
    {
      withBOM = false;
      Encoding encoding = null;
      string content = null;

      UTF8Encoding utf8Encoding = new UTF8Encoding(true, throwOnInvalidBytes: true);
      byte[] bomPreamble = utf8Encoding.GetPreamble();
      int preambleLength = bomPreamble.Length;
      bool shouldTry = true;


      if(bytes.Length >= preambleLength && bomPreamble.SequenceEqual(bytes.Take(preambleLength)))
      {
        try
        {
          content = utf8Encoding.GetString(bytes, preambleLength, bytes.Length - preambleLength);
          encoding = utf8Encoding;
          withBOM = true;
        }
        catch(ArgumentException)
        {
          // The strict no-BOM attempt would reject these bytes too, so it is skipped.
          shouldTry = false;
        }
      }

      if(shouldTry && encoding == null)
      {
        var utf8NoBOM = new UTF8Encoding(false, throwOnInvalidBytes: true);
        try
        {
          content = utf8NoBOM.GetString(bytes);
          encoding = utf8NoBOM;
        }
        catch(ArgumentException)
        {
        }
      }
      if(encoding == null)
      {
        // Ansi
        encoding = CodePagesEncodingProvider.Instance.GetEncoding(1252);
        content = encoding.GetString(bytes);
      }
      return encoding;
    }

    [ComVisible(true)]
    public string GetFileEncodingResult
    {
      get;
      set;
    }
    [ComVisible(true)]
    public bool GetFileEncoding(string path)
    {
      _RetObjErr = "";
      try
      {
        bool withBom;
        Encoding encoding = GetFileEncodate(path, out withBom);

        switch(encoding.CodePage)
        {
          case 65001:
            GetFileEncodingResult = withBom ? "UTF8BOM" : "UTF8";
            break;
          case 1252:
            GetFileEncodingResult = "ANSI";
            break;
          default:
            GetFileEncodingResult = "UNKNOWN";
            return false;
        }
        return true;
      }
      catch(Exception e)
      {
        RetObjErr = e.Message;
        return false;
      }
    }
    [ComVisible(true)]
    public bool SetFileEncoding(string path, string encoding)
    {
      _RetObjErr = "";
      // Matching is case-insensitive, so "utf8" is accepted. Table entries without EnableForSet
      // are rejected here.
      bool encodingOK = _EncodingItems.FirstOrDefault(f => f.Value.Equals(encoding, StringComparison.OrdinalIgnoreCase) && f.EnableForSet) != null;
      if(!encodingOK)
      {
        RetObjErr = "Invalid Encoding";
        return false;
      }
      if(!File.Exists(path))
      {
        RetObjErr = new FileNotFoundException().Message;
        return false;
      }
      bool getEncoding = GetFileEncoding(path);
      if(!getEncoding)
      {
        return false;
      }
      // Returns false when nothing would change, e.g. asking ANSI for a file detected as ANSI. A
      // UTF8BOM file asked for UTF8 does not match, so it is rewritten without its BOM.
      if(GetFileEncodingResult.Equals(encoding, StringComparison.OrdinalIgnoreCase))
      {
        RetObjErr = "No conversion, Encoding is already " + encoding;
        return false;
      }
      // Both lookups find an entry: a true return from GetFileEncoding leaves one of the table's
      // Values, and the target passed the check above.
      Encoding encodingFrom = _EncodingItems.FirstOrDefault(f => f.Value.Equals(GetFileEncodingResult, StringComparison.OrdinalIgnoreCase)).Encoding;
      Encoding encodingTo = _EncodingItems.FirstOrDefault(f => f.Value.Equals(encoding, StringComparison.OrdinalIgnoreCase)).Encoding;
      try
      {

        // The whole text is decoded with the detected encoding before WriteAllText overwrites the
        // same path with the target encoding.
        string fileContent = File.ReadAllText(path, encodingFrom);
        File.WriteAllText(path, fileContent, encodingTo);
      }
      catch(Exception e)
      {
        _RetObjErr = e.Message;
        return false;
      }
      return true;
    }

  }
}
