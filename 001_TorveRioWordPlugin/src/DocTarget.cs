namespace TorveRio.WordPlugin
{
    /// <summary>
    /// Where a document is filed in TorveRio: the owner's profile, the object it belongs to (RefID of the kind
    /// RefIDType, a TFObjectTypes code), its type name (PXE_DOCTYPE) and the document group, if any.
    /// </summary>
    public class DocTarget
    {
        public int OwnerID { get; set; }
        public int RefID { get; set; }
        public int RefIDType { get; set; }
        public string Name { get; set; }
        public int GroupID { get; set; }
        public string GroupName { get; set; }
    }
}
