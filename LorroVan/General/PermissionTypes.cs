namespace LorroVan.General
{
    /// <summary>
    /// There are different types of logins
    /// </summary>
    public enum PermissionTypes { FullPermission, ReadonlyWithTest, ReadonlyWithoutTest }
}
