// Part of the pxemain stand-in: the endpoints that no operation of the back end serves (categories, uploads of
// documents, adding an uploaded file to the T-File, attachment counts, category assignment), done on the caller's
// agency's database and file store. An upload into Templates\NNN\ goes to Agency.UploadTemplate.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Newtonsoft.Json.Linq;
using PxeServices;
using PxeServices.Documents;

namespace PxeMain
{
  public partial class PxeMainServer
  {
    private object AnswerOwn(Caller caller, string op, Dictionary<string, string> query, string body)
    {
      var user = caller.FullUserName.Split('\\');
      var agency = Application.GetAgencyByName(user[0]);
      var json = body.Length > 0 ? JObject.Parse(body) : new JObject();
      Func<string, JToken> value = name => json.GetValue(name, StringComparison.OrdinalIgnoreCase);
      SqlCommand cmd;
      switch (op)
      {
        case "getcategories":
          var categories = new List<DocCategory>();
          using (var reader = agency.DatabaseProxy.ExecuteReader(new SqlCommand("SELECT TFCategoryID, Description FROM TFCategory ORDER BY Description")))
          {
            while (reader.Read())
            {
              categories.Add(new DocCategory { TFCategoryID = reader.GetInt32(0), Description = reader.GetString(1) });
            }
          }
          return categories;
        case "uploadfile":
          var fileSpec = (string)value("filespec");
          var data = Convert.FromBase64String((string)value("data"));
          if (fileSpec.StartsWith("Templates\\", StringComparison.OrdinalIgnoreCase))
          {
            return Call(caller, "Agency", "UploadTemplate", (long)value("entityid"), fileSpec.Substring(fileSpec.LastIndexOf('\\') + 1), (int)value("seq"), data);
          }
          Directory.CreateDirectory(agency.ResolvePath("Upload"));
          using (var file = new FileStream(Path.Combine(agency.ResolvePath("Upload"), Path.GetFileName(fileSpec)), (int)value("seq") == 0 ? FileMode.Create : FileMode.Append))
          {
            file.Write(data, 0, data.Length);
          }
          return true;
        case "addserverfiletotfile":
          var fileName = Path.GetFileName((string)value("filePath"));
          var refIDType = (int)value("refIDType");
          cmd = new SqlCommand(@"INSERT INTO TFDocument (EntityID, ObjectTypeID, OwnerID, DocType, RefID, TFGroupID, FileName, DocDesc, Ext, AddedBy)
            VALUES (@EntityID, @ObjectTypeID, @OwnerID, @DocType, @RefID, @TFGroupID, @FileName, @DocDesc, @Ext, @AddedBy);
            UPDATE TFDocument SET VersionRefID = TFDocumentID WHERE TFDocumentID = @@IDENTITY;
            SELECT @@IDENTITY");
          cmd.Parameters.Add("@EntityID", SqlDbType.Int).Value = (int)value("entityID");
          cmd.Parameters.Add("@ObjectTypeID", SqlDbType.Int).Value = refIDType;
          cmd.Parameters.Add("@OwnerID", SqlDbType.Int).Value = (int)value("ownerID");
          cmd.Parameters.Add("@DocType", SqlDbType.VarChar).Value = refIDType == 3 || refIDType == 12 ? "P" : refIDType == 2 || refIDType == 13 ? "L" : "O";
          cmd.Parameters.Add("@RefID", SqlDbType.Int).Value = (int)value("refID");
          cmd.Parameters.Add("@TFGroupID", SqlDbType.Int).Value = (int)value("groupID") > 0 ? (object)(int)value("groupID") : DBNull.Value;
          cmd.Parameters.Add("@FileName", SqlDbType.VarChar).Value = fileName;
          cmd.Parameters.Add("@DocDesc", SqlDbType.VarChar).Value = (string)value("fileDesc");
          cmd.Parameters.Add("@Ext", SqlDbType.VarChar).Value = Path.GetExtension(fileName);
          cmd.Parameters.Add("@AddedBy", SqlDbType.Int).Value = Application.GetEmployeeId(agency.DatabaseProxy, user[1]);
          var id = Convert.ToInt32(agency.DatabaseProxy.ExecuteScalar(cmd));
          agency.TFileSystem.Initialize();
          File.Move(Path.Combine(agency.ResolvePath("Upload"), fileName), Path.Combine(agency.ResolvePath("TFile"), id.ToString()));
          return id;
        case "setattachmentcount":
          cmd = new SqlCommand("UPDATE TFDocument SET AttachmentCount = @Count WHERE TFDocumentID = @TFDocumentID");
          cmd.Parameters.Add("@Count", SqlDbType.Int).Value = int.Parse(query["attachmentcount"]);
          break;
        case "assigncategory":
          cmd = new SqlCommand("UPDATE TFDocument SET TFCategoryID = @TFCategoryID WHERE TFDocumentID = @TFDocumentID");
          cmd.Parameters.Add("@TFCategoryID", SqlDbType.Int).Value = int.Parse(query["categoryid"]);
          break;
        default:
          throw new ArgumentException("No endpoint " + op);
      }
      cmd.Parameters.Add("@TFDocumentID", SqlDbType.Int).Value = int.Parse(query["docid"]);
      agency.DatabaseProxy.ExecuteNonQuery(cmd);
      return true;
    }
  }
}
