namespace PXEIPluginServices.PXEIPluginLibrary
{
    /// <summary>
    /// The kinds of letter-editor upload that the agency's LEPermission table grants an employee (its UploadType).
    /// </summary>
    public static class LETemplatePermissions
    {
        public const int Add = 1;
        public const int Edit = 2;
    }
}
