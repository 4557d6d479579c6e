namespace ObjectExtension
{
    /// <summary>
    /// The game's GameObject extensions. The routine result controllers import this namespace; the
    /// one extension the code calls, AddBoxCollider, is VFBuildHelper's.
    /// </summary>
    public static class GameObjectExtension
    {
    }
}
