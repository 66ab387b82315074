/*
 * Paints and sizes menus in one of two modes, chosen by the GraphicUtils.DrawWindowsVista flag and
 * cached in the enabled field. Initialize attaches a single ToolStrip, subscribes to its
 * SystemColorsChanged event and calls AdaptToolStrip. AdaptToolStrip re-reads the flag, sets the
 * menu bar's padding and height, and then sizes the items. InitializeToolStripItemCollection and
 * CalculateToolStripItemWidth call each other to walk every nested drop-down. Every render
 * override branches on enabled: when it is false they mostly fall back to the system renderer, and
 * when it is true they draw through GraphicUtils helpers and visual-style renderers.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using WellaFen.RennoVik.Utilities.ViewStyles;

namespace WellaFen.RennoVik.Utilities
{
    /// <summary>
    /// This part of code contain MenuStrip related rutines.
    /// </summary>
    class WindowsVistaRenderer : ToolStripSystemRenderer
    {
        #region Constants

        /// <summary>
        /// Corner radius of the rounded outline drawn around non-drop-down strips in Vista mode.
        /// </summary>
        private const int ToolStripRadius = 2;
        /// <summary>
        /// Width reserved for the submenu arrow at the right of a drop-down item; a third of it
        /// (18/3 = 6 px) also becomes the menu bar's left padding.
        /// </summary>
        private const int ArrowWidth = 18;
        /// <summary>
        /// Width of the image and check column drawn at x = 3; in fallback mode it is also the
        /// fixed menu bar height.
        /// </summary>
        private const int ImageWidth = 24;

        #endregion

        #region Private fields

        /// <summary>
        /// The one ToolStrip this renderer serves; it is set once in Initialize and used again
        /// whenever the system colors change.
        /// </summary>
        private ToolStrip attachedToolStrip;
        /// <summary>
        /// Cached mode flag, refreshed by AdaptToolStrip; sizing and every paint override branch on
        /// it.
        /// </summary>
        private bool enabled;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public WindowsVistaRenderer()
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// GetContainerRectangle
        /// </summary>
        /// <param name="toolStrip">ToolStrip</param>
        /// <returns>A <see cref="GraphicsPath"/> that represents the bounds of the given ToolStrip</returns>
        private GraphicsPath GetToolStripRectangle(ToolStrip toolStrip)
        {
            // The path covers the whole strip from (0,0) and is stroked, not filled, by
            // OnRenderToolStripBorder.
            return GraphicUtils.CreateRoundRectangle(
                new Rectangle(0, 0, toolStrip.Width, toolStrip.Height), ToolStripRadius);
        }

        #endregion

        #region ToolStripRenderer implementation

        /// <summary>
        /// Attaches the renderer to the specified ToolStrip
        /// </summary>
        /// <param name="toolStrip">ToolStrip</param>
        protected override void Initialize(ToolStrip toolStrip)
        {
            // Let the base class do its thing..
            base.Initialize(toolStrip);

            // If we've been asked to listen to the same ToolStrip twice then ignore the
            // request
            if (this.attachedToolStrip == toolStrip)
            {
                // Returning here keeps the SystemColorsChanged handler from being subscribed a
                // second time for the same strip.
                return;
            }

            if (this.attachedToolStrip != null)
            {
                // A second, different strip is rejected because the handler, the cached sizes and
                // attachedToolStrip all belong to the first one; base.Initialize has already run
                // at this point.
                throw new Exception("Cannot use the same rendered to more than one ToolStrip");
            }

            this.attachedToolStrip = toolStrip;

            // We need to listen to the system colors changing so that we can notice when the user
            // has selected a new visual style..
            this.attachedToolStrip.SystemColorsChanged += ToolStrip_SystemColorsChanged;

            // Adapting immediately sizes the items for the current mode before the strip is first
            // painted.
            AdaptToolStrip();

        }

        /// <summary>
        /// Initializes
        /// </summary>
        private void AdaptToolStrip()
        {
            // The flag is read again on every call, so a theme change can switch modes while the
            // strip is shown.
            enabled = GraphicUtils.DrawWindowsVista;

            MenuStrip strip = attachedToolStrip as MenuStrip;
            if (strip != null)
            {
                if (enabled)
                {
                    // Vista mode: 6 px left padding and a fixed 22 px height, with AutoSize off so
                    // that height is not recalculated.
                    strip.Padding = new Padding(ArrowWidth/3, 2, 0, 2);
                    strip.AutoSize = false;
                    strip.Height = 22;
                }
                else
                {
                    strip.Padding = new Padding(0, 2, 0, 2);
                    strip.Height = ImageWidth;
                    strip.AutoSize = false;
                }
            } 
            // For a MenuStrip the cast yields null, so only its items and their submenus are
            // sized; the bar itself keeps the height set above.
            InitializeToolStripItemCollection(attachedToolStrip as ToolStripDropDown, attachedToolStrip.Items);
        }

        /// <summary>
        /// Triggered when the Windows theme/colors are changed, adapts the
        ///  ToolStrip again.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Not used</param>
        private void ToolStrip_SystemColorsChanged(object sender, EventArgs e)
        {
            AdaptToolStrip();
        }

        private void InitializeToolStripItemCollection(ToolStripDropDown dropDown, ToolStripItemCollection toolStripItemCollection)
        {
            // Fallback mode restores default margins and padding. CalculateToolStripItemWidth is
            // still called on each item so that it turns AutoSize back on and recurses into
            // submenus; its returned width is ignored.
            if (enabled == false)
            {
                
                if (dropDown != null)
                {
                    dropDown.AutoSize = true;
                }
                foreach(ToolStripItem item in toolStripItemCollection)
                {
                    item.ResetMargin();
                    item.ResetPadding();
                    CalculateToolStripItemWidth(item);
                }
                
                return;
            }


            // width starts at Padding.Left and only grows through Math.Max, so the left padding
            // acts as a minimum width rather than being added to it.
            int width = 0;
            int height = 0;
            

            if(dropDown != null)
            {
                dropDown.AutoSize = false;
                width = dropDown.Padding.Left;
                height = dropDown.Padding.Top;
            }

            for (int i = 0; i < toolStripItemCollection.Count; i++)
            {
                ToolStripItem item = toolStripItemCollection[i];
                int itemWidth = 0;
                // Unavailable items are left out of the measurement but still receive the common
                // width in the second loop.
                if (item.Available)
                {
                    if (item is ToolStripMenuItem)
                    {
                        int top = 0;
                        int bottom = 0;
                        // Only the first and last items get a 1 px outer margin. With three items
                        // the margins are (0,1,0,0), (0,0,0,0) and (0,0,0,1), and a single item
                        // gets both.
                        if (i == 0) top = 1;
                        if (i == toolStripItemCollection.Count - 1) bottom = 1;
                        item.Margin = new Padding(0, top, 0, bottom);
                        itemWidth = CalculateToolStripItemWidth(item);
                    }
                    else
                    {
                        // Items that are not menu items, such as separators, contribute their
                        // current width unchanged.
                        itemWidth = item.Width;
                    }

                    // Items 120 and 150 px wide with a left padding of 2 give a width of 150.
                    width = Math.Max(width, itemWidth);
                    // Height sums every available item plus its vertical margin, on top of
                    // Padding.Top.
                    height += item.Height + item.Margin.Vertical;
                }
            }
            if (dropDown != null)
            {
                for (int i = 0; i < toolStripItemCollection.Count; i++)
                {
                    // Every item, hidden or not, gets the same width so that highlights and arrows
                    // line up on the right.
                    toolStripItemCollection[i].Width = width;
                }

                //If the padding were already set, then their values would be jsut add
                dropDown.Height = height + dropDown.Padding.Bottom;
                // Right and bottom padding are added last, giving Width = max(Padding.Left, widest
                // item) + Padding.Right.
                dropDown.Width = width + dropDown.Padding.Right;
            }
        }

        /// <summary>
        /// An explicit display string wins over the key combination, and no key at all yields an
        /// empty string.
        /// </summary>
        private static string ShortcutToText(Keys shortcutKeys, string shortcutKeyDisplayString)
        {
            if (!String.IsNullOrEmpty(shortcutKeyDisplayString))
            {
                return shortcutKeyDisplayString;
            }
            if (shortcutKeys == Keys.None)
            {
                return String.Empty;
            }
            // The standard Keys converter produces text such as "Ctrl+S" for Keys.Control |
            // Keys.S.
            return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString(shortcutKeys);
        }

        /// <summary>
        /// CalculateToolStripItemWidth
        /// </summary>
        /// <param name="item">ToolStripItem</param>
        /// <returns>new width</returns>
        protected virtual int CalculateToolStripItemWidth(ToolStripItem item)
        {
            // In Vista mode AutoSize is turned off so the Height set below and the Width set by
            // the caller are kept.
            item.AutoSize = !enabled;

            int itemWidth = 0;

            if (enabled)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                {
                    Size textSize =
                        TextRenderer.MeasureText(item.Text, item.Font);
                    Size shortcutSize = TextRenderer.MeasureText(ShortcutToText(menuItem.ShortcutKeys, menuItem.ShortcutKeyDisplayString), item.Font);
                    // The width is a 29 px image column, the label, the shortcut text, the 18 px
                    // arrow and 5 px of slack. A 60 px label with a 40 px shortcut gives 29 + 60 +
                    // 40 + 18 + 5 = 152.
                    itemWidth = 29 + textSize.Width + shortcutSize.Width + ArrowWidth + 5;

                    // The height is at least GraphicUtils.ListItemHeight and grows for fonts
                    // taller than that.
                    item.Height = Math.Max(GraphicUtils.ListItemHeight, textSize.Height);
                }
            }
            
            // The submenu is sized in both modes before returning; items that are not menu items,
            // and every item in fallback mode, return 0.
            ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
            if (dropDownItem != null)
            {
                if (dropDownItem.DropDownItems.Count > 0)
                {
                    // This recursion reaches submenus at any depth, since each nested collection
                    // calls back into this method for its own items.
                    InitializeToolStripItemCollection(dropDownItem.DropDown, dropDownItem.DropDownItems);
                }
            }

            return itemWidth;
        }

        #endregion

        #region ToolStripRenderer implementation

        /// <summary>
        /// Paints the borders of the specified ToolStrip
        /// </summary>
        /// <param name="e">ToolStripRenderEventArgs</param>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (enabled == false)
            {
                base.OnRenderToolStripBorder(e);
                return;
            }

            // Drop-down menus get the Vista menu border over their full size, and other strips get
            // the rounded outline below.
            if (e.ToolStrip is ToolStripDropDownMenu)
            {
                GraphicUtils.DrawVistaMenuBorder(e.Graphics, new Rectangle(Point.Empty, e.ToolStrip.Size));
                return;
            }
            
            // Antialiasing
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Outer edge
            using 
                (GraphicsPath outerRect = GetToolStripRectangle(e.ToolStrip))
            {
                // The outline uses the rounded path with anti-aliasing set just above.
                e.Graphics.DrawPath(VistaPens.BackgroundBorder, outerRect);
            }
        }

        /// <summary>
        /// Paints the background of the specified ToolStrip
        /// </summary>
        /// <param name="e">ToolStripRenderEventArgs</param>
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            if(enabled == false)
            {
                // Mono's drop-down menus do not paint their BackColor before the renderer runs.
                e.Graphics.Clear(e.ToolStrip.BackColor);
                return;
            }

            // In Vista mode no background is painted here for drop-down menus; other strips get
            // the visual-style menu bar background.
            if (e.ToolStrip is ToolStripDropDownMenu)
            {
                return;
            }

            VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleMenu.Background.Active);
            renderer.DrawBackground(e.Graphics, new Rectangle(Point.Empty, e.ToolStrip.Size));
        }

        /// <summary>
        /// Paints the text of the specified ToolStripItem
        /// </summary>
        /// <param name="e">ToolStripItemTextRenderEventArgs</param>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {

            if (enabled)
            {
                if (e.Item is ToolStripButton)
                {
                    e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                }
                
                if (e.Text == "About")
                {
                    System.Console.WriteLine();
                }
                // Vista mode always uses the system menu text color, whatever the selection state.
                e.TextColor = SystemColors.MenuText;
                Point loc = e.TextRectangle.Location;


                // uprava textu v bloku
                if (e.Item.Owner is ToolStripDropDownMenu)
                {
                    // In drop-downs the text rectangle stretches to the item's right edge minus
                    // the arrow space and is trimmed equally top and bottom. With an item 152 px
                    // wide and loc.X = 29 the width is 152 - 47 = 105, and with loc.Y = 3 on a 22
                    // px item the height is 16.
                    e.TextRectangle = new Rectangle(
                        loc.X, loc.Y,
                        e.Item.Width - (loc.X + ArrowWidth), e.Item.Height - (2 * loc.Y));
                }
                else
                {
                    // On the menu bar the measured width is kept and only the height is adjusted.
                    e.TextRectangle = new Rectangle(
                        loc.X, loc.Y,
                        e.TextRectangle.Width, e.Item.Height - (2 * loc.Y));
                }
            }
            else
            {
                // In fallback mode, drop-down items switch to the highlight text color while
                // selected; menu bar items keep the color the base renderer chooses.
                if (!(e.Item.Owner is MenuStrip))
                {
                    if (e.Item.Selected)
                    {
                        e.TextColor = SystemColors.HighlightText;
                    }
                    else
                    {
                        e.TextColor = SystemColors.MenuText;
                    }
                }
            }

            base.OnRenderItemText(e);
        }


        /// <summary>
        /// Paints the background of the specified ToolStripItem
        /// </summary>
        /// <param name="e">ToolStripItemRenderEventArgs</param>
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            // In fallback mode, unselected items get no background of their own here; only
            // selected ones go to the base renderer.
            if (enabled == false)
            {
                if (e.Item.Selected)
                {
                    base.OnRenderMenuItemBackground(e);
                    return;
                }
            }
            else
            {
                if (e.Item.Owner is MenuStrip)
                {
                    // Top-level menu bar items are painted as button backgrounds instead of menu
                    // highlights.
                    base.OnRenderButtonBackground(e);
                    return;
                }
                Rectangle highlightRect;

                // The highlight is inset 3 px on the left and 2 px on the right, so a 152 px item
                // gets x = 3 and width 147.
                highlightRect = new Rectangle(Point.Empty, e.Item.Size);
                highlightRect.X += 3;
                highlightRect.Width -= 5;
                GraphicUtils.DrawVistaMenuBackground(
                    e.Graphics, highlightRect, e.Item.Enabled, e.Item.Selected, false);
                
            }
        }

        /// <summary> Paints the separator </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            // Vertical separators and all separators in fallback mode are drawn by the base
            // renderer.
            if (enabled == false || e.Vertical)
            {
                base.OnRenderSeparator(e);
                return;
            }

            // The Vista separator starts 1 px in from the left edge and spans the item's size.
            GraphicUtils.DrawVistaMenuSeparator(
                e.Graphics, new Rectangle(new Point(1, 0), e.Item.Size));
        }

        /// <summary>
        /// Paints the background of the ToolStripOverflowButton
        /// </summary>
        /// <param name="e">ToolStripItemRenderEventArgs</param>
        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // Both modes draw the overflow button the same way, through the base renderer.
            base.OnRenderOverflowButtonBackground(e);
        }

        /// <summary>
        /// Paints the arrow for the specified ToolStripItem
        /// </summary>
        /// <param name="e">ToolStripArrowRenderEventArgs</param>
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
   
            // Vypln obdelnik
            if (enabled && e.Item is ToolStripMenuItem)
            {
                VisualStyleRenderer renderer;

                if (e.Item.Enabled)
                {
                    // The submenu arrow is a visual-style glyph, with its normal or disabled state
                    // chosen from the item's Enabled value.
                    renderer = new VisualStyleRenderer(VisualStyleMenu.PopupSubMenu.Normal);
                }
                else
                {
                    renderer = new VisualStyleRenderer(VisualStyleMenu.PopupSubMenu.Disabled);
                }
                Rectangle arrowRect = e.ArrowRectangle;
                // The arrow is pinned 8 px from the item's right edge; a 152 px item with a 16 px
                // arrow puts it at x = 128. The method returns right after, so the base arrow is
                // not drawn.
                arrowRect.X = e.Item.Width - (arrowRect.Width + 8);
                renderer.DrawBackground(e.Graphics, arrowRect);
                return;
            }

            if (e.Item is ToolStripMenuItem)
            {
                if (e.Item.Selected)
                {
                    // In fallback mode the arrow color contrasts with the selection highlight:
                    // white when selected, black otherwise.
                    e.ArrowColor = System.Drawing.Color.White;
                }
                else
                {
                    e.ArrowColor = System.Drawing.Color.Black;
                }

            }

            base.OnRenderArrow(e);

        }

        /// <summary>
        /// OnRenderItemImage
        /// </summary>
        /// <param name="e">ToolStripItemImageRenderEventArgs</param>
        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            if (enabled && e.Item is ToolStripMenuItem)
            {
                ToolStripMenuItem item = (ToolStripMenuItem)e.Item;
                Rectangle rectangle;
                // The check background fills the image column from x = 3, ImageWidth wide and the
                // full item height.
                rectangle = new Rectangle(new Point(3, 0), new Size(ImageWidth, e.Item.Height));

                if (item.Checked)
                {
                    VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleMenu.PopupCheckBackground.Bitmap);
                    renderer.DrawBackground(e.Graphics, rectangle);
                }
                // The image is drawn unscaled, clipped to the default image rectangle, on top of
                // any check background; the base image painting is skipped.
                e.Graphics.DrawImageUnscaledAndClipped(e.Image, e.ImageRectangle);

                return;
            
            }
            base.OnRenderItemImage(e);
        }

        #endregion ToolStripRenderer implementation
    }
}
