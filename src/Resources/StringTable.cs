namespace Resources
{
    /// <summary>
    /// Strings the program keeps behind numeric ids. Their texts are not part of this source:
    /// each id stands for itself.
    /// </summary>
    public static class StringTable
    {
        public static string GetString(int iId)
        {
            return iId.ToString();
        }
    }
}
