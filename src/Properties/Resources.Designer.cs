namespace WellaFen.RennoVik.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("WellaFen.RennoVik.Properties.Resources", typeof(Resources).Assembly);
                return resourceManager;
            }
        }

        internal static Bitmap Minus
        {
            get { return (Bitmap)ResourceManager.GetObject("Minus"); }
        }

        internal static Bitmap Plus
        {
            get { return (Bitmap)ResourceManager.GetObject("Plus"); }
        }

        internal static Bitmap Web
        {
            get { return (Bitmap)ResourceManager.GetObject("Web"); }
        }
    }
}
