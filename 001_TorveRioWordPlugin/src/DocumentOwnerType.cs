namespace PluginPXE_9_2_0.Search
{
    /// <summary>
    /// The kinds of object a document is filed under, with the server's document object codes (TFObjectTypes).
    /// </summary>
    public enum DocumentOwnerType
    {
        Client = 0,
        Claim = 2,
        Policy = 3,
        PolicySummary = 12,
        ClaimSummary = 13,
        Contact = 14,
        Individual = 15,
        Prospect = 16,
        Submission = 17,
        ProspectIndividual = 18
    }
}
