/*
 * Loads each item's icon through the delegate given at construction the first time GetIcon asks
 * for it, and returns the stored one after that. Dispose frees every stored icon and empties the
 * store.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// The icon of each list item, asked for once; a missing icon (null) is kept too.
    /// </summary>
    internal class IconCache : IDisposable
    {
        private readonly Func<object, Icon> loadIcon;
        private readonly Dictionary<object, Icon> icons = new Dictionary<object, Icon>();

        public IconCache(Func<object, Icon> loadIcon)
        {
            this.loadIcon = loadIcon;
        }

        public Icon GetIcon(object item)
        {
            Icon icon;
            // Items are keyed by their own equality, so an item equal to one already stored reuses
            // that icon.
            if (!icons.TryGetValue(item, out icon))
            {
                icon = loadIcon(item);
                icons.Add(item, icon);
            }
            return icon;
        }

        public void Dispose()
        {
            foreach (Icon icon in icons.Values)
            {
                // Null entries stand for items without an icon and have nothing to free.
                if (icon != null)
                    icon.Dispose();
            }
            icons.Clear();
        }
    }
}
