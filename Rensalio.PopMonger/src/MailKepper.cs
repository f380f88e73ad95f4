/*
 * Keeps a per-mailbox record of message UIDLs seen in earlier sessions, stored in message.store
 * under Settings in the base directory. Each mailbox is a section whose id attribute holds the
 * mailbox GUID. GetCollectionReciving loads the record, drops UIDLs no longer on the server, and
 * returns the server messages not yet recorded. GetCollectionForDelete must come after it, because
 * it reads the server listing and pruned list that call leaves behind and returns recorded
 * messages older than DayCountDelete days. Save writes the current list back into its section and
 * rewrites the whole file.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.Common;
using System.IO;
using Rensalio.Common.Helpers;
using Rensalio.Mail.Pop3;

namespace Rensalio.PopMonger
{
  /// <summary>
  /// MailKepper
  /// </summary>
  public sealed class MailKepper
  {
    #region Private
    /// <summary>
    /// Relative file name; GetFullPath combines it with the base directory and a Settings folder.
    /// </summary>
    string _fileName = "message.store"; 
    /// <summary>
    /// Entries read from the store; GetCollectionReciving replaces it with the pruned list, and
    /// Save writes whatever it holds.
    /// </summary>
    List<StoreFormat> _messageCollection = new List<StoreFormat>();
    XmlDocument _xmlDoc = new XmlDocument();
    /// <summary>
    /// The DTD declares id as an ID attribute, which XmlDocument.GetElementById needs to find a
    /// mailbox by its GUID string; without it the lookup returns null.
    /// </summary>
    const string INITFILEDATA = @"
      <!DOCTYPE mailboxes [
      <!ELEMENT mailboxes ANY>
      <!ELEMENT mailbox ANY>  
      <!ATTLIST mailbox id ID #REQUIRED>]>
      <mailboxes></mailboxes>";

    /// <summary>
    /// Supplies the MailboxId that selects the section and the DayCountDelete age limit.
    /// </summary>
    MailboxInfo _mbInfo;

    /// <summary>
    /// Mail Last collection
    /// </summary>
    MessageInfoCollection _storeCollection = new MessageInfoCollection();
    #endregion
    #region Public
    /// <summary>
    /// MailKepper
    /// </summary>
    /// <param name="mbInfo"></param>
    public MailKepper(MailboxInfo mbInfo)
    {
      _mbInfo = mbInfo;
      // The document's own DTD is still read, but no external resources are fetched.
      _xmlDoc.XmlResolver = null;
    }

    /// <summary>
    /// Gets Mail Mailcollection
    /// </summary>
    public List<StoreFormat> MessageCollection
    {
      get { return _messageCollection; }
    }

    /// <summary>
    /// Gets MessageInfoCollection for process.
    /// </summary>
    /// <param name="collection">mail message collection actually</param>
    /// <returns></returns>
    public MessageInfoCollection GetCollectionReciving(MessageInfoCollection collection)
    {
      // The server listing is kept for GetCollectionForDelete.
      _storeCollection = collection;
      Load();

      List<StoreFormat> tempCollection = new List<StoreFormat>();

      for (int i = 0; i < _messageCollection.Count; i++)
      {
        int number;
        // Example: stored A, B, C and server {1:B, 2:D}. tempCollection becomes [B as number 1],
        // and the method returns {2:D}.
        if (Contain(_messageCollection[i].UIDL, collection,out number))
        {
          StoreFormat newStorageFormat  = new StoreFormat(number,_messageCollection[i].UIDL, _messageCollection[i].DateTime);
          tempCollection.Add(newStorageFormat);
        }
      }
      //to store on next call. 
      _messageCollection = tempCollection; 
      
      MessageInfoCollection toReceive = new MessageInfoCollection();

      foreach (System.Collections.Generic.KeyValuePair<int, MessageInfo> pair in collection)
      {
        // Returned entries keep the server's message numbers as keys.
        if (!Contain(pair.Value.Uidl, _messageCollection))
        {
          toReceive.Add(pair.Key, pair.Value);
        }
      }
      return toReceive;
      
    }



    /// <summary>
    /// Gets MessageInfoCollection for deleting messages on server.
    /// </summary>
    /// <returns></returns>
    public MessageInfoCollection GetCollectionForDelete()
    {
      MessageInfoCollection toDelete = new MessageInfoCollection();

      // Before any GetCollectionReciving call, _storeCollection is empty and nothing is returned.
      foreach (System.Collections.Generic.KeyValuePair<int, MessageInfo> pair in _storeCollection)
      {
        if (Delete(pair.Value.Uidl, _messageCollection))
        {
          toDelete.Add(pair.Key, pair.Value);
        }
      }

      return toDelete;
    }

    bool Delete(string uidl, List<StoreFormat> list)
    {
      for (int i = 0; i < list.Count; i++)
      {
        if (list[i].UIDL == uidl && list[i].FirstSession == false)
        {
          // Age counts whole days. With DayCountDelete 5, an entry 5 days 3 hours old qualifies
          // and one 4 days 23 hours old does not; 0 selects every matching entry not in its first
          // session.
          if ((DateTime.Now - list[i].DateTime).Days >= _mbInfo.DayCountDelete)
          {
            return true;
          }
        }
      }
      return false;
    }
    bool Contain(string uidl, List<StoreFormat> list)
    {
      for (int i = 0; i < list.Count; i++)
      {
        if (list[i].UIDL == uidl)
        {
          return true;
        }
      }
      return false;
    }

    bool Contain(string uidl, MessageInfoCollection collection,out int number)
    {
      number = 0;
      // For an empty listing, number stays 0 and false is returned.
      if (collection.Count == 0)
      {
        return false;
      }

      foreach (System.Collections.Generic.KeyValuePair<int, MessageInfo> pair in collection)
      {
        if (pair.Value.Uidl == uidl)
        {
          number = pair.Key;
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Load message stor from file.
    /// </summary>
    public void Load()
    {
     
     
      // If there is no file yet, the in-memory list is left as it is.
      if (!File.Exists(GetFullPath()))
      {
        return;
      }
      
      _xmlDoc.Load(GetFullPath());
      // A missing section gives null, which ParseMailBox turns into an empty list.
      XmlElement element = GetSection(_mbInfo.MailboxId);
      _messageCollection = ParseMailBox(element);
    }

    /// <summary>
    /// Save current message store
    /// </summary>
    public void Save()
    {
      // The element is created by _xmlDoc itself, so it can be attached to this document.
      XmlElement element = GenerateMailBox(_mbInfo.MailboxId,_messageCollection);
      SetSection(_mbInfo.MailboxId,element);
      // Creates the Settings folder on first save.
      Directory.CreateDirectory(System.IO.Path.GetDirectoryName(GetFullPath()));
      _xmlDoc.Save(GetFullPath());
    }

    void SetSection(Guid guid, XmlElement element)
    {
      // An existing section keeps its element and id; only its content is replaced.
      XmlElement elementByID = _xmlDoc.GetElementById(guid.ToString());
      if (elementByID == null)
      {
        XmlNode node = _xmlDoc.SelectSingleNode("mailboxes");

        if (node == null)
        {
          // Resets a document without a mailboxes root to the DTD template; the element was
          // created by this same document, so it can still be appended afterwards.
          _xmlDoc.LoadXml(INITFILEDATA);
          node = _xmlDoc.SelectSingleNode("mailboxes");
        }

        node.AppendChild(element);
      }
      else
      {
        elementByID.InnerXml = element.InnerXml;
      }
    }

    string GetFullPath()
    {
      string baseDirectory = PathHelper.PathToBaseDirectory();
      string fullPath = System.IO.Path.Combine(baseDirectory, "Settings");
      fullPath = System.IO.Path.Combine(fullPath, _fileName);
      return fullPath;
    }

    XmlElement GetSection(Guid guid)
    {
      return _xmlDoc.GetElementById(guid.ToString());
    }

    /// <summary>
    /// Parse lasts mail messages from xml element.
    /// </summary>
    /// <param name="element">XmlElement for parsing</param>
    /// <returns></returns>
    List<StoreFormat> ParseMailBox(XmlElement element)
    {
      List<StoreFormat> list = new List<StoreFormat>();

      if (element == null)
        return list;
      
      XmlNode messageNode = element.SelectSingleNode("messages");

      if (messageNode == null)
        return list;

      XmlNodeList Nodes = messageNode.SelectNodes("message");

      if (Nodes != null)
      {
        foreach (XmlNode node in Nodes)
        {
          list.Add(ParseMessage(node));
        }
        
      }

      return list;
    }

    XmlElement GenerateMailBox(Guid guid , List<StoreFormat> list)
    {
      XmlElement element = _xmlDoc.CreateElement("mailbox");

      XmlAttribute attr  = _xmlDoc.CreateAttribute("id");
      attr.Value = _mbInfo.MailboxId.ToString();
      element.Attributes.Append(attr);

      XmlElement messages = _xmlDoc.CreateElement("messages");
      element.AppendChild(messages);
      
      for (int i = 0; i < list.Count; i++)
      {
        messages.AppendChild(GenerateMessage(list[i]));
      }
      return element;
    }

    XmlElement GenerateMessage(StoreFormat store)
    {
      XmlElement element = _xmlDoc.CreateElement("message");

      XmlElement uidl = _xmlDoc.CreateElement("uidl");
      uidl.InnerText = store.UIDL;
      element.AppendChild(uidl);

      uidl = _xmlDoc.CreateElement("time");
      // Written in the current culture's format, which Convert.ToDateTime in ParseMessage also
      // uses to read it back.
      uidl.InnerText = store.DateTime.ToString();
      element.AppendChild(uidl);
        
      return element;
    }

    StoreFormat ParseMessage(XmlNode node)
    {
      XmlNode UIDL = node.SelectSingleNode("uidl");
      // A message without uidl is stored with an empty UIDL.
      string uidl = UIDL == null ? "" : UIDL.InnerText;

      XmlNode Time = node.SelectSingleNode("time");
      // A missing time becomes the current time, restarting that entry's age for deletion.
      DateTime time = Time == null ? DateTime.Now : Convert.ToDateTime(Time.InnerText);
      
      return  new StoreFormat(uidl,time);
    }
    #endregion
  }
}
