/*
 * Paints list items, menu items, separators, tree glyphs and single-line text for Windows Forms
 * controls, and builds GDI+ outline paths and blended colors. Drawing switches between themed and
 * classic rendering: themed menus use VisualStyleRenderer parts, themed list items use the pens
 * and gradient of a ColorScheme, and the classic path fills with system brushes. The static
 * constructor runs once and sets the shared state: the OS flags, the StringFormat used for both
 * measuring and drawing text, and a Vista or Seven ListItemColorScheme on those systems.
 * DrawWindowsVista combines the stored OS flag with the current visual-style setting on every
 * call. DrawBackground is the central path: it turns DrawItemState flags into one of these
 * renderings and returns the color to draw the item's text in.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using WellaFen.RennoVik.Properties;
using WellaFen.RennoVik.Utilities.ViewStyles;

namespace WellaFen.RennoVik.Utilities
{
    /// <summary>
    /// GraphicUtils class.
    /// </summary>
    internal static class GraphicUtils
    {
        #region Static methods
        /// <summary>
        /// Draws a focus rectangle for Vista rendering, otherwise draw using default colors.
        /// </summary>
        public static void DrawFocusRect(Graphics graphics, Rectangle rectangle, Color foreColor, Color highlightColor)
        {
            // Under Vista drawing the rectangle shrinks by one pixel on each side and uses the
            // default focus colors, so foreColor and highlightColor only matter on the classic
            // path.
            if (GraphicUtils.DrawWindowsVista)
            {
                rectangle.Inflate(-1, -1);
                ControlPaint.DrawFocusRectangle(graphics, rectangle);
            }
            else ControlPaint.DrawFocusRectangle(graphics, rectangle, foreColor, highlightColor);
        }
        /// <summary>
        /// Create a elliptical bottom half radial gradient and return the enclosing GraphicsPath
        /// </summary>
        /// <param name="rectangle">Input rectangles coordinates</param>
        /// <returns>The bottom half graphics path</returns>
        public static GraphicsPath CreateBottomRadialPath(Rectangle rectangle)
        {
            GraphicsPath gp = new GraphicsPath();

            // Based the size of the ellipse path based on a rectangle which
            // extends beyond the control so that the middle of the ellipse
            // forms a beizer curve across the top of the rectangle
            RectangleF ellipseRect = rectangle;
            // Shifting left by 0.35 of the width and widening by 1.7 keeps the ellipse centred
            // horizontally (-0.35W + 0.85W = 0.5W). Shifting up by 0.15H and growing to 2.3H puts
            // its centre on the rectangle's bottom edge (-0.15H + 1.15H = H). For a 100x20
            // rectangle at 0,0 the ellipse is (-35, -3, 170, 46).
            ellipseRect.X -= ellipseRect.Width * 0.35F;
            ellipseRect.Y -= ellipseRect.Height * 0.15F;
            ellipseRect.Width *= 1.7F;
            ellipseRect.Height *= 2.3F;

            // Create path that consists of a single ellipse
            gp.AddEllipse(ellipseRect);
            gp.CloseFigure();

            // Return rendering path
            return gp;
        }
        /// <summary>
        /// Create a double chevron like ¦*
        /// </summary>
        public static GraphicsPath CreateOverflowChevron(Size overflowButtonSize)
        {
            Rectangle overflowButtonBounds = new Rectangle(Point.Empty, overflowButtonSize);
            GraphicsPath path = new GraphicsPath();

            int chevronWidth = 3;
            int chevronHeight = 3;
            int chevronGap = 5;

            // The pair of chevrons spans 8x6 pixels, and integer division centres it. For a 16x16
            // button, leftSide = (16-8)/2 = 4 and topSide = (16-6)/2 = 5. An odd size rounds down:
            // a width of 15 gives 3.
            int fullChevronWidth = chevronWidth + chevronGap;
            int fullChevronHeight = chevronHeight * 2;

            // in the middle
            int leftSide = (overflowButtonBounds.Width - fullChevronWidth) / 2;
            int topSide = (overflowButtonBounds.Height - fullChevronHeight) / 2;

            // In the 16x16 example the first chevron runs (4,5) to (7,8) to (4,11), pointing right
            // with its tip at mid height. The second is the same shape 5 pixels further right.
            path.AddLine(new Point(leftSide, topSide), new Point(leftSide + chevronWidth, topSide + chevronHeight)); // \
            path.AddLine(new Point(leftSide + chevronWidth, topSide + chevronHeight), new Point(leftSide, topSide + chevronHeight * 2)); // /

            // StartFigure makes the second chevron a separate open figure, so stroking the path
            // draws two angles with no line joining them.
            path.StartFigure();
            path.AddLine(new Point(chevronGap + leftSide, topSide), new Point(chevronGap + leftSide + chevronWidth, topSide + chevronHeight)); // \
            path.AddLine(new Point(chevronGap + leftSide + chevronWidth, topSide + chevronHeight), new Point(chevronGap + leftSide, topSide + chevronHeight * 2)); // /

            return path;
        }
        /// <summary>
        /// Create a rounded rectangle and return the enclosing GraphicsPath
        /// </summary>		
        /// <param name="rectangle">Rectangle</param>
        /// <param name="radius">Rounding radius</param>
        public static GraphicsPath CreateRoundRectangle(Rectangle rectangle, int radius)
        {
            // Traces the outline clockwise from the top-left corner. Each 90-degree arc sits in a
            // diameter-sized square in a corner, and straight edges join the arc ends. Width and
            // height are reduced by one so the right and bottom edges lie on the last pixel inside
            // the rectangle. The returned path is new on each call, and the caller owns it.
            GraphicsPath path = new GraphicsPath();
            int left = rectangle.Left;
            int top = rectangle.Top;
            // Example: (0,0,20,10) with radius 2 gives width 19, height 9 and diameter 4. The top
            // edge runs from x=2 to x=17, and the right edge from y=2 to y=7.
            int width = rectangle.Width - 1;
            int height = rectangle.Height - 1;
            int diameter = radius << 1; // Multiply by 2, or shift left 1

            // GDI+ measures angles from the positive x axis and sweeps clockwise. So a start of
            // 180 covers the top-left corner, 270 the top-right, 0 the bottom-right and 90 the
            // bottom-left.
            path.AddArc(left, top, diameter, diameter, 180, 90);
            path.AddLine(left + radius, top, left + width - radius, top);

            path.AddArc(left + width - diameter, top, diameter, diameter, 270, 90);
            path.AddLine(left + width, top + radius, left + width, top + height - radius);

            path.AddArc(left + width - diameter, top + height - diameter, diameter, diameter, 0, 90);
            path.AddLine(left + width - radius, top + height, left + radius, top + height);

            path.AddArc(left, top + height - diameter, diameter, diameter, 90, 90);
            path.AddLine(left, top + height - radius, left, top + radius);

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Create a rounded upper rectangle and return the enclosing GraphicsPath
        /// </summary>		
        /// <param name="rectangle">Rectangle</param>
        /// <param name="radius">Rounding radius</param>
        public static GraphicsPath CreateTopRoundRectangle(Rectangle rectangle, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            int left = rectangle.Left;
            int top = rectangle.Top;
            int width = rectangle.Width - 1;
            int height = rectangle.Height - 1;
            int diameter = radius << 1; // Multiply by 2, or shift left 1

            path.AddArc(left, top, diameter, diameter, 180, 90);
            path.AddLine(left + radius, top, left + width - radius, top);

            path.AddArc(left + width - diameter, top, diameter, diameter, 270, 90);
            // The upper corners match CreateRoundRectangle. Here the right edge runs straight to
            // the bottom, and the bottom corners are square.
            path.AddLine(left + width, top + radius, left + width, top + height);

            path.AddLine(left + width, top + height, left, top + height);

            path.AddLine(left, top + height, left, top + radius);

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Create a rounded bottom rectangle and return the enclosing GraphicsPath
        /// </summary>		
        /// <param name="rectangle">Rectangle</param>
        /// <param name="radius">Rounding radius</param>
        public static GraphicsPath CreateBottomRoundRectangle(Rectangle rectangle, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            int left = rectangle.Left;
            int top = rectangle.Top;
            int width = rectangle.Width - 1;
            int height = rectangle.Height - 1;
            int diameter = radius << 1; // Multiply by 2, or shift left 1

            // The top edge and both upper corners are square. Only the two lower corners get arcs,
            // traced clockwise from the top-left.
            path.AddLine(left, top, left + width, top);

            path.AddLine(left + width, top, left + width, top + height - radius);

            path.AddArc(left + width - diameter, top + height - diameter, diameter, diameter, 0, 90);
            path.AddLine(left + width - radius, top + height, left + radius, top + height);

            path.AddArc(left, top + height - diameter, diameter, diameter, 90, 90);
            path.AddLine(left, top + height - radius, left, top);

            path.CloseFigure();
            return path;
        }
        /// <summary>
        /// Offsets the given point by the given amounts in the x and y directions.
        /// </summary>
        public static Point OffsetPoint(Point a, Point b)
        {
            // Point is a value type, so a is a copy: the caller's point is unchanged, and the sum
            // is returned. For example, (3,4) and (10,-1) give (13,3).
            a.Offset(b);
            return a;
        }
        /// <summary>
        /// Blend two colors.
        /// </summary>
        /// <param name="ca">The first color, weighted by the inverse of alpha.</param>
        /// <param name="cb">The second color, weighted by alpha.</param>
        /// <param name="alpha">Alpha value.</param>
        public static Color Blend(Color ca, Color cb, int alpha)
        {
            // The cast keeps only the low eight bits, so an alpha outside 0..255 wraps; for
            // example, 256 becomes 0.
            byte alphaByte = (byte)alpha;

            // precompute the inverse: this introduces a tiny error, but doesn't matter.
            uint weightA = GraphicUtils.FastScaleByteByByte(((byte)(0xff - alphaByte)), ca.A);
            // Each weight is the color's blend share scaled by its own alpha, so a transparent
            // color adds nothing to the channels. With alpha 64 and two opaque colors, weightA is
            // 191 and weightB is 64.
            uint weightB = GraphicUtils.FastScaleByteByByte(alphaByte, cb.A);
            // The summed weight becomes the result's alpha, and each channel is a weighted
            // average. Continuing the example, ca.R 0 and cb.R 255 give r = (0*191 + 255*64) / 255
            // = 64.
            uint totalWeight = weightA + weightB;


            uint r, g, b;
            // When both weights are zero, for example when both colors are fully transparent,
            // there is nothing to average, so the result is transparent black.
            if (totalWeight == 0)
            {
                r = 0x00;
                g = 0x00;
                b = 0x00;
            }
            else
            {
                r = (ca.R * weightA + cb.R * weightB) / totalWeight;
                g = (ca.G * weightA + cb.G * weightB) / totalWeight;
                b = (ca.B * weightA + cb.B * weightB) / totalWeight;
            }

            return Color.FromArgb((int)totalWeight, (int)r, (int)g, (int)b);
        }

        /// <summary>
        /// Blend two colors.
        /// </summary>
        /// <param name="ca">The first color.</param>
        /// <param name="cb">The second color, its alpha channel gives the weight.</param>
        public static Color Blend(Color ca, Color cb)
        {
            // In this overload ca's own alpha plays no part: cb.A alone splits the weight. The two
            // weights always add up to 255, so the result is opaque. With cb.A 64, r = (ca.R*191 +
            // cb.R*64) / 255.
            byte alpha = cb.A;

            uint weightA = (byte)(0xff - alpha);
            uint weightB = alpha;
            uint totalWeight = weightA + weightB;

            uint r, g, b;
            if (totalWeight == 0)
            {
                r = 0x00;
                g = 0x00;
                b = 0x00;
            }
            else
            {
                r = (ca.R * weightA + cb.R * weightB) / totalWeight;
                g = (ca.G * weightA + cb.G * weightB) / totalWeight;
                b = (ca.B * weightA + cb.B * weightB) / totalWeight;
            }

            return Color.FromArgb((int)totalWeight, (int)r, (int)g, (int)b);
        }

        /// <summary>
        /// Scales a byte by a byte using fixed point math.
        /// </summary>
        public static byte FastScaleByteByByte(byte value, byte scale)
        {
            // Approximates value * scale / 255, rounded to nearest, without a division. Adding 128
            // rounds, and adding t>>8 before the last shift turns a divide by 256 into a divide by
            // 255. Example 255*255: t = 65153, t>>8 = 254, (254 + 65153) >> 8 = 255; 128*255 gives
            // 128.
            int t = value * scale + 128;
            int r = ((t >> 8) + t) >> 8;
            return (byte)r;
        }
        /// <summary>
        /// Returns the next readable Color property value, cycling through the list
        /// </summary>
        private static Color GetNextColor()
        {
            // Walks the reflected Color properties from the shared colorIndex, wrapping to 0 at
            // the end, and skips any that are unreadable or not of type Color. The index moves
            // past the chosen property, so successive calls return successive colors. The getter
            // is invoked with a null target, which suits static properties.
            PropertyInfo prop;
            do
            {
                prop = propsColors[colorIndex];
                colorIndex++;
                if (colorIndex >= propsColors.Length)
                    colorIndex = 0;
            }
            while (!prop.CanRead || prop.PropertyType != typeof(Color));

            return (Color)prop.GetGetMethod().Invoke(null, null);
        }
        /// <summary>
        /// Measure the text
        /// </summary>
        public static int MeasureSingleTextLine(Graphics graphics, string text, Font font, int height)
        {
            // Adding 0.5 before the int cast rounds the width to nearest: 42.6 gives 43, and 42.4
            // gives 42. DrawSingleTextLine uses the same DrawTextFormat, so the measured width
            // matches the drawn text.
            return (int)(graphics.MeasureString(text, font, new SizeF(0, height), GraphicUtils.DrawTextFormat).Width + 0.5);
        }
        /// <summary>
        /// Draws one line of text, vertically centred in textRect, with the shared DrawTextFormat
        /// and a solid brush from cache for the color. The text rendering hint is set on the
        /// caller's Graphics and is not restored afterwards.
        /// </summary>
        public static void DrawSingleTextLine(Graphics graphics, string text, Color color, Font font, Rectangle textRect, ResourceCache cache)
        {
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            graphics.DrawString(text, font, cache.GetSolidBrush(color), textRect, GraphicUtils.DrawTextFormat);
        }
        /// <summary>
        /// Draw the background of the view
        /// </summary>
        public static Color DrawVistaMenuBackground(Graphics graphics, Rectangle bounds, bool enabled, bool highlighted, bool isMainMenu)
        {
            // Turns enabled and highlighted into the Disabled and HotLight flags and takes the
            // menu branch of DrawBackground, returning the text color it picks.
            DrawItemState state = DrawItemState.None;
            if (!enabled)
                state = state | DrawItemState.Disabled;
            if (highlighted)
                state = state | DrawItemState.HotLight;

            return GraphicUtils.DrawBackground(graphics, bounds, state, true);
        }
        /// <summary>
        /// Paints an item background for the given state and returns the color to draw the item's
        /// text in. Only the Disabled, Selected, HotLight, Focus and NoFocusRect flags are read.
        /// </summary>
        public static Color DrawBackground(Graphics graphics, Rectangle bounds, DrawItemState state, bool isMenu)
        {
            // This default survives unless a branch replaces it; only the Vista menu branch and
            // the classic highlight branch do.
            Color color;
            if (isMenu)
                color = SystemColors.MenuText;
            else
                color = SystemColors.WindowText;

            bool Disabled = (state & DrawItemState.Disabled) == DrawItemState.Disabled;
            bool Selected = (state & DrawItemState.Selected) == DrawItemState.Selected;
            bool HotLight = (state & DrawItemState.HotLight) == DrawItemState.HotLight;


            if (GraphicUtils.DrawWindowsVista)
            {
                if (isMenu)
                {
                    VisualStyleRenderer renderer;
                    // Disabled takes precedence over Selected: a disabled item always gets a
                    // disabled part, and only hot tracking picks the hot variant.
                    if (Disabled)
                    {
                        if (HotLight)
                            renderer = new VisualStyleRenderer(VisualStyleMenu.PopupItem.DisabledHot);
                        else
                            renderer = new VisualStyleRenderer(VisualStyleMenu.PopupItem.Disabled);
                    }
                    else
                        if (HotLight || Selected)
                            renderer = new VisualStyleRenderer(VisualStyleMenu.PopupItem.Hot);
                        else
                            renderer = new VisualStyleRenderer(VisualStyleMenu.PopupItem.Normal);

                    // Drawing main menu background
                    if (renderer.IsBackgroundPartiallyTransparent())
                    {
                        // When the chosen item part has transparent areas, the popup background is
                        // painted first so those areas show the menu background.
                        if (isMenu)
                        {
                            VisualStyleRenderer backgroundRenderer = new VisualStyleRenderer(VisualStyleMenu.PopupBackground.Normal);
                            backgroundRenderer.DrawBackground(graphics, bounds);
                        }
                    }

                    if (isMenu)
                    {
                        VisualStyleRenderer gutterRenderer = new VisualStyleRenderer(VisualStyleMenu.PopupGutter.Normal);
                        // The gutter is a strip 2 pixels wide, starting 26 pixels in from the
                        // item's left edge. DrawVistaMenuSeparator draws the same strip, so items
                        // and separators line up.
                        Rectangle gutterBounds = new Rectangle(new Point(bounds.X + 26, bounds.Y), new Size(2, bounds.Height));
                        gutterRenderer.DrawBackground(graphics, gutterBounds);
                    }

                    // Drawing item menu
                    color = renderer.GetColor(ColorProperty.TextColor);
                    // Drawn last, so the item part sits on top of the popup background and the
                    // gutter strip.
                    renderer.DrawBackground(graphics, bounds);

                    if (Selected && !isMenu)
                    {
                        if (Selected)
                        {
                            renderer.DrawBackground(graphics, bounds);
                            if (HotLight)
                            {
                                renderer.DrawBackground(graphics, bounds);
                            }
                        }
                    }
                }
                else
                {
                    // Owners that set NoFocusRect get the unfocused color schemes even when the
                    // item has focus.
                    bool Focused = (state & DrawItemState.Focus) == DrawItemState.Focus && (state & DrawItemState.NoFocusRect) == 0;

                    // Every focused item gets a scheme. An item that is not focused, selected or
                    // hot keeps null, and nothing is painted for it. ListItemColorScheme is
                    // non-null here because DrawWindowsVista and the scheme come from the same OS
                    // check.
                    ColorScheme scheme = null;
                    if (Focused)
                    {
                        if (Selected)
                        {
                            if (HotLight)
                            {
                                scheme = GraphicUtils.ListItemColorScheme.ListItemFocusHotSelected;
                            }
                            else scheme = GraphicUtils.ListItemColorScheme.ListItemFocusSelected;
                        }
                        else if (HotLight)
                        {
                            scheme = GraphicUtils.ListItemColorScheme.ListItemFocusHot;
                        }
                        else scheme = GraphicUtils.ListItemColorScheme.ListItemFocus;
                    }
                    else
                        if (Selected)
                        {
                            if (HotLight)
                            {
                                scheme = GraphicUtils.ListItemColorScheme.ListItemHotSelected;
                            }
                            else scheme = GraphicUtils.ListItemColorScheme.ListItemSelected;
                        }
                        else if (HotLight)
                        {
                            scheme = GraphicUtils.ListItemColorScheme.ListItemHot;
                        }

                    if (scheme != null)
                    {
                        // Saving and later restoring the state keeps the smoothing and
                        // interpolation changes below from leaking into the caller's later
                        // drawing.
                        GraphicsState gs = graphics.Save();
                        graphics.SmoothingMode = SmoothingMode.AntiAlias;
                        graphics.PixelOffsetMode = PixelOffsetMode.Default;
                        graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

                        // Bounds (0,0,100,20) give inflatedBounds (1,1,97,17): one pixel in on
                        // each side, then one less in width and height, because DrawRectangle
                        // strokes one pixel past the right and bottom.
                        Rectangle inflatedBounds = bounds;
                        inflatedBounds.Inflate(-1, -1);
                        inflatedBounds.Width = inflatedBounds.Width - 1;
                        inflatedBounds.Height = inflatedBounds.Height - 1;

                        // The outer outline is a radius-2 rounded path over the full bounds, while
                        // the inner outline and the fill use the inset rectangle. The pens are
                        // held by the scheme and are not disposed here.
                        using (GraphicsPath innerPerimeter = GraphicUtils.CreateRoundRectangle(bounds, 2))
                        {
                            Pen innerPen = scheme.InnerPen;
                            if (innerPen != null)
                            {
                                graphics.DrawRectangle(innerPen, inflatedBounds);
                            }

                            Pen outerPen = scheme.OuterPen;
                            if (outerPen != null)
                            {
                                graphics.DrawPath(scheme.OuterPen, innerPerimeter);
                            }

                            // A scheme whose north or south color is empty yields no brush, so
                            // focus-only items get outlines but no fill. The brush is created per
                            // call, so it is disposed right after use.
                            LinearGradientBrush innerBrush = scheme.CreateFillBrush(inflatedBounds);
                            if (innerBrush != null)
                            {
                                graphics.FillRectangle(innerBrush, inflatedBounds);
                                innerBrush.Dispose();
                            }
                        }

                        graphics.Restore(gs);
                    }
                }
            }
            else
            {
                // when Selecting an item, or hovering a menu item
                if (Selected || (HotLight && isMenu))
                {
                    // In classic drawing a hot item is highlighted only inside menus; a hot list
                    // item is painted like a normal one.
                    color = SystemColors.HighlightText;
                    graphics.FillRectangle(SystemBrushes.Highlight, bounds);
                }
                // If not, draw it on normal color
                else
                {
                    if (isMenu)
                    {
                        graphics.FillRectangle(SystemBrushes.Menu, bounds);
                    }
                    else
                    {
                        graphics.FillRectangle(SystemBrushes.Window, bounds);
                    }
                }
            }

            return color;
        }
        /// <summary>
        /// Draw a Menu separator in Vista-Seven style
        /// </summary>
        public static void DrawVistaMenuSeparator(Graphics graphics, Rectangle bounds)
        {
            // Nothing is drawn without Vista drawing. The separator covers the width from 28
            // pixels in, just past the 2-pixel gutter at 26 that menu items also paint.
            if (GraphicUtils.DrawWindowsVista)
            {
                VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleMenu.PopupSeparator.Normal);
                Rectangle rect = new Rectangle(new Point(bounds.X + 28, bounds.Y), new Size(bounds.Width - 28, bounds.Height));
                renderer.DrawBackground(graphics, rect);
                VisualStyleRenderer gutterRenderer = new VisualStyleRenderer(VisualStyleMenu.PopupGutter.Normal);
                rect = new Rectangle(new Point(bounds.X + 26, bounds.Y), new Size(2, bounds.Height));
                gutterRenderer.DrawBackground(graphics, rect);
            }
        }
        /// <summary>
        /// Overrides rectangle drawing procedure with
        /// GDI+ solid-pen alghorytm.
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="r">Rectangle to draw.</param>
        public static void DrawVistaMenuBorder(Graphics g, Rectangle r)
        {
            // Width and height are reduced by one because DrawRectangle covers one pixel more than
            // the given size, which keeps the border inside r.
            g.DrawRectangle(VistaPens.BackgroundBorder, new Rectangle(r.Left, r.Top, r.Width - 1, r.Height - 1));
        }
        /// <summary>
        /// Draw hidden item marker
        /// </summary>
        public static void DrawPlusMinus(bool opened, Graphics graphics, Rectangle bounds, ResourceCache cache)
        {
            // The offset vertically centres a 9-pixel glyph. Math.Round rounds halves to even: a
            // height of 20 gives 5.5, which becomes 6, and 18 gives 4.5, which becomes 4. Bounds
            // shorter than 9 give a negative offset, and the glyph extends above them.
            Rectangle plusminusBounds = bounds;

            // Treeview glyph size is 9x9
            int offset = (int)Math.Round((plusminusBounds.Height - 9) / 2F);
            // With visual styles the themed tree-view glyph is drawn at 9x9. Otherwise the Plus
            // and Minus resource images are drawn at their own size, using the same offset
            // computed for 9 pixels.
            if (Application.RenderWithVisualStyles)
            {
                VisualStyleRenderer renderer;
                if (opened)
                    renderer = new VisualStyleRenderer(VisualStyleElement.TreeView.Glyph.Opened);
                else
                    renderer = new VisualStyleRenderer(VisualStyleElement.TreeView.Glyph.Closed);
                renderer.DrawBackground(graphics, new Rectangle(plusminusBounds.X, plusminusBounds.Y + offset, 9, 9));
            }
            else
            {
                Image img;
                if (opened)
                    img = Resources.Minus;
                else
                    img = Resources.Plus;
                graphics.DrawImageUnscaled(img, new Point(plusminusBounds.X, plusminusBounds.Y + offset));
            }
        }
        /// <summary>
        /// True if Windows Vista style drawing
        /// </summary>
        public static bool DrawWindowsVista
        {
            get
            {
                // isWindowsVista is fixed when the type initialises, but RenderWithVisualStyles is
                // read on each call, so the result follows the current visual-style state.
                return isWindowsVista && Application.RenderWithVisualStyles;
            }
        }
        /// <summary>
        /// True if Windows 7 style drawing
        /// </summary>
        public static bool DrawWindowsSeven
        {
            get
            {
                // isWindowsSeven implies isWindowsVista, so DrawWindowsSeven being true implies
                // DrawWindowsVista is true.
                return isWindowsSeven && Application.RenderWithVisualStyles;
            }
        }
        /// <summary>
        /// True if this is the Windows Vista OS
        /// </summary>
        public static bool IsWindowsVista
        {
            get
            {
                // Reports the OS check alone, whether or not visual styles are active.
                return isWindowsVista;
            }
        }
        /// <summary>
        /// True if this is the Windows 7 OS
        /// </summary>
        public static bool IsWindowsSeven
        {
            get
            {
                return isWindowsSeven;
            }
        }
        /// <summary>
        /// Draw a tab close button
        /// </summary>
        public static void DrawTabCloseButton(DrawItemEventArgs e, Rectangle rect, VisualStyleElement style, ButtonState state)
        {
            // The renderer is used only when visual styles are supported and the element is
            // defined in the current theme. Otherwise the classic caption close button is drawn
            // with the given ButtonState; the themed path does not use state.
            if (VisualStyleRenderer.IsSupported && VisualStyleRenderer.IsElementDefined(style))
            {
                VisualStyleRenderer renderer = new VisualStyleRenderer(style);
                renderer.DrawBackground(e.Graphics, rect);
            }
            else
            {
                ControlPaint.DrawCaptionButton(e.Graphics, rect, CaptionButton.Close, state);
            }
        }
        #endregion
        #region Static fields
        /// <summary>
        /// Shared by MeasureSingleTextLine and DrawSingleTextLine, and configured once in the
        /// static constructor.
        /// </summary>
        private static StringFormat DrawTextFormat;
        /// <summary>
        /// Both OS flags are computed once in the static constructor and are not assigned anywhere
        /// else.
        /// </summary>
        private static bool isWindowsVista;
        private static bool isWindowsSeven;
        /// <summary>
        /// Public properties of Color, read by GetNextColor. colorIndex is the position of the next
        /// property to inspect, and every caller shares it.
        /// </summary>
        private static System.Reflection.PropertyInfo[] propsColors;
        private static int colorIndex = 0;
        #endregion
        #region Static properties
        /// <summary>
        /// Stays null unless the OS check selects VistaColors or SevenColors.
        /// </summary>
        private static ListItemColorScheme ListItemColorScheme{get;set;}
        /// <summary>
        /// Row height for list items: the scheme's Height (23 in both schemes) when visual styles
        /// are on and a scheme exists, otherwise 18.
        /// </summary>
        public static int ListItemHeight
        {
            get
            {
                if (Application.RenderWithVisualStyles && ListItemColorScheme != null)
                    return ListItemColorScheme.Height;
                return 18;
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Runs once before GraphicUtils is first used, so every member above sees the text format,
        /// OS flags and color scheme already set.
        /// </summary>
        static GraphicUtils()
        {
            propsColors = typeof(Color).GetProperties();

            // The cloned typographic format is set up for a single unwrapped line. It measures
            // trailing spaces, aligns text left and centres it vertically, and neither trims nor
            // clips.
            GraphicUtils.DrawTextFormat = (StringFormat.GenericTypographic.Clone() as StringFormat);
            GraphicUtils.DrawTextFormat.Alignment = StringAlignment.Near;
            GraphicUtils.DrawTextFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            GraphicUtils.DrawTextFormat.LineAlignment = StringAlignment.Center;
            GraphicUtils.DrawTextFormat.Trimming = StringTrimming.None;

            OperatingSystem os = Environment.OSVersion;
            isWindowsVista = (os.Platform == PlatformID.Win32NT) && (os.Version.Major >= 6);
            isWindowsSeven = isWindowsVista && (os.Version.Minor >= 1);

            // The Seven check comes first because the Seven flag implies the Vista flag; when both
            // hold, the Seven scheme is used.
            if (isWindowsSeven)
            {
                ListItemColorScheme = new SevenColors();
            }
            else
            if (isWindowsVista)
            {
                ListItemColorScheme = new VistaColors();
            }
        }
        #endregion
    }

    /// <summary>
    /// https://connect.microsoft.com/VisualStudio/feedback/details/650255/used-colors-for-system-windows-forms-menustrip-highlighted-menu-items-in-vista-and-7
    /// </summary>
    internal static class VistaColorTable
    {
        /// <summary>
        /// Colors for the list item states: North is the top of the vertical fill gradient, South
        /// the bottom, and Border the outline. The first FromArgb argument is alpha, so all of
        /// these are translucent.
        /// </summary>
        public static readonly Color ListItemNorthHot = Color.FromArgb(130, 252, 253, 255);
        public static readonly Color ListItemSouthHot = Color.FromArgb(190, 216, 240, 255);
        public static readonly Color ListItemBorderHot = Color.FromArgb(100, 140, 220, 255);

        public static readonly Color ListItemNorthSelected = Color.FromArgb(177, 238, 248, 255);
        public static readonly Color ListItemSouthSelected = Color.FromArgb(190, 189, 229, 249);
        public static readonly Color ListItemBorderSelected = Color.FromArgb(177, 111, 211, 255);

        public static readonly Color ListItemNorthHotSelected = Color.FromArgb(177, 238, 248, 255);
        public static readonly Color ListItemSouthHotSelected = Color.FromArgb(177, 174, 224, 249);
        public static readonly Color ListItemBorderHotSelected = Color.FromArgb(177, 153, 222, 253);

        /// <summary>
        /// The three-argument FromArgb makes this border fully opaque.
        /// </summary>
        public static readonly Color BackgroundBorder = Color.FromArgb(133, 133, 135);
    }
    /// <summary>
    /// Same layout as VistaColorTable with a different palette. Most list item colors differ, while
    /// ListItemNorthHot and BackgroundBorder are the same.
    /// </summary>
    internal static class SevenColorTable
    {
        public static readonly Color ListItemNorthHot = Color.FromArgb(130, 252, 253, 255);
        public static readonly Color ListItemSouthHot = Color.FromArgb(160, 209, 229, 255);
        public static readonly Color ListItemBorderHot = Color.FromArgb(173, 152, 197, 251);

        public static readonly Color ListItemNorthSelected = Color.FromArgb(130, 224, 239, 255);
        public static readonly Color ListItemSouthSelected = Color.FromArgb(200, 178, 212, 255);
        public static readonly Color ListItemBorderSelected = Color.FromArgb(230, 119, 163, 218);

        public static readonly Color ListItemNorthHotSelected = Color.FromArgb(100, 196, 223, 255);
        public static readonly Color ListItemSouthHotSelected = Color.FromArgb(200, 169, 206, 255);
        public static readonly Color ListItemBorderHotSelected = Color.FromArgb(230, 111, 152, 201);

        public static readonly Color BackgroundBorder = Color.FromArgb(133, 133, 135);
    }
    internal static class VistaPens
    {
        /// <summary>
        /// A single Pen shared by every DrawVistaMenuBorder call.
        /// </summary>
        public static readonly Pen BackgroundBorder = new Pen(VistaColorTable.BackgroundBorder);
    }
    /// <summary>
    /// Supplies a ColorScheme for each focus, hot and selected combination that DrawBackground
    /// distinguishes. It also supplies the row Height and the InnerReduce amount that ColorScheme
    /// uses to fade and lighten its inner pen.
    /// </summary>
    internal abstract class ListItemColorScheme
    {
        public abstract int InnerReduce { get; }
        public abstract int Height { get; }
        public abstract ColorScheme ListItemFocus { get; }
        public abstract ColorScheme ListItemFocusHot { get; }
        public abstract ColorScheme ListItemFocusSelected { get; }
        public abstract ColorScheme ListItemFocusHotSelected { get; }
        public abstract ColorScheme ListItemHot { get; }
        public abstract ColorScheme ListItemSelected { get; }
        public abstract ColorScheme ListItemHotSelected { get; }
    }
    internal class VistaColors : ListItemColorScheme
    {
        private ColorScheme listItemFocus;
        private ColorScheme listItemFocusHot;
        private ColorScheme listItemFocusSelected;
        private ColorScheme listItemFocusHotSelected;
        private ColorScheme listItemHot;
        private ColorScheme listItemSelected;
        private ColorScheme listItemHotSelected;

        /// <summary>
        /// Each ColorScheme constructor reads this.Height, so Height must not depend on fields
        /// assigned in this constructor.
        /// </summary>
        public VistaColors()
        {
            // Focus alone has empty north and south colors, so it gets only an outline and no
            // fill. Every focused variant uses the hot-selected border.
            listItemFocus = new ColorScheme(this, Color.Empty, Color.Empty, VistaColorTable.ListItemBorderHotSelected);
            listItemFocusHot = new ColorScheme(this, VistaColorTable.ListItemNorthHot, VistaColorTable.ListItemSouthHot, VistaColorTable.ListItemBorderHotSelected);
            listItemFocusSelected = new ColorScheme(this, VistaColorTable.ListItemNorthSelected, VistaColorTable.ListItemSouthSelected, VistaColorTable.ListItemBorderHotSelected);
            listItemHot = new ColorScheme(this, VistaColorTable.ListItemNorthHot, VistaColorTable.ListItemSouthHot, VistaColorTable.ListItemBorderHot);
            listItemSelected = new ColorScheme(this, VistaColorTable.ListItemNorthSelected, VistaColorTable.ListItemSouthSelected, VistaColorTable.ListItemBorderSelected);
            listItemHotSelected = new ColorScheme(this, VistaColorTable.ListItemNorthHotSelected, VistaColorTable.ListItemSouthHotSelected, VistaColorTable.ListItemBorderHotSelected);
            // The property returns listItemHotSelected, which is already assigned above. So
            // focused-hot-selected and hot-selected share one ColorScheme instance and its pens.
            listItemFocusHotSelected = ListItemHotSelected;
        }

        public override int InnerReduce
        {
            // Subtracted from the north and south alpha when the inner pen is built. With 150, the
            // hot north color's alpha of 130 fades to 0.
            get { return 150; }
        }
        public override int Height
        {
            // Used by GraphicUtils.ListItemHeight. ColorScheme also makes its inner gradient
            // Height - 3 = 20 pixels tall.
            get { return 23; }
        }
        public override ColorScheme ListItemFocus
        {
            get { return listItemFocus; }
        }
        public override ColorScheme ListItemFocusHot
        {
            get { return listItemFocusHot; }
        }
        public override ColorScheme ListItemFocusSelected
        {
            get { return listItemFocusSelected; }
        }
        public override ColorScheme ListItemFocusHotSelected
        {
            get { return listItemFocusHotSelected; }
        }
        public override ColorScheme ListItemHot
        {
            get { return listItemHot; }
        }
        public override ColorScheme ListItemSelected
        {
            get { return listItemSelected; }
        }
        public override ColorScheme ListItemHotSelected
        {
            get { return listItemHotSelected; }
        }
    }
    /// <summary>
    /// Same state mapping as VistaColors, built from SevenColorTable and with a smaller
    /// InnerReduce.
    /// </summary>
    internal class SevenColors : ListItemColorScheme
    {
        private ColorScheme listItemFocus;
        private ColorScheme listItemFocusHot;
        private ColorScheme listItemFocusSelected;
        private ColorScheme listItemFocusHotSelected;
        private ColorScheme listItemHot;
        private ColorScheme listItemSelected;
        private ColorScheme listItemHotSelected;

        public SevenColors()
        {
            listItemFocus = new ColorScheme(this, Color.Empty, Color.Empty, SevenColorTable.ListItemBorderHotSelected);
            listItemFocusHot = new ColorScheme(this, SevenColorTable.ListItemNorthHot, SevenColorTable.ListItemSouthHot, SevenColorTable.ListItemBorderHotSelected);
            listItemFocusSelected = new ColorScheme(this, SevenColorTable.ListItemNorthSelected, SevenColorTable.ListItemSouthSelected, SevenColorTable.ListItemBorderHotSelected);
            listItemHot = new ColorScheme(this, SevenColorTable.ListItemNorthHot, SevenColorTable.ListItemSouthHot, SevenColorTable.ListItemBorderHot);
            listItemSelected = new ColorScheme(this, SevenColorTable.ListItemNorthSelected, SevenColorTable.ListItemSouthSelected, SevenColorTable.ListItemBorderSelected);
            listItemHotSelected = new ColorScheme(this, SevenColorTable.ListItemNorthHotSelected, SevenColorTable.ListItemSouthHotSelected, SevenColorTable.ListItemBorderHotSelected);
            listItemFocusHotSelected = ListItemHotSelected;
        }

        public override int InnerReduce
        {
            // With 80, the hot north color's alpha of 130 becomes 50, so the inner outline stays
            // faintly visible.
            get { return 80; }
        }
        public override int Height
        {
            get { return 23; }
        }
        public override ColorScheme ListItemFocus
        {
            get { return listItemFocus; }
        }
        public override ColorScheme ListItemFocusHot
        {
            get { return listItemFocusHot; }
        }
        public override ColorScheme ListItemFocusSelected
        {
            get { return listItemFocusSelected; }
        }
        public override ColorScheme ListItemFocusHotSelected
        {
            get { return listItemFocusHotSelected; }
        }
        public override ColorScheme ListItemHot
        {
            get { return listItemHot; }
        }
        public override ColorScheme ListItemSelected
        {
            get { return listItemSelected; }
        }
        public override ColorScheme ListItemHotSelected
        {
            get { return listItemHotSelected; }
        }
    }

    /// <summary>
    /// Holds the three colors for one list item state and hands out the pens and fill brush that
    /// DrawBackground paints with. The owning ListItemColorScheme supplies the height and the fade
    /// amount.
    /// </summary>
    internal class ColorScheme
    {
        // Fields
        private Rectangle model;
        private Color north;
        private Color south;
        private Color contour;
        private Pen innerPen;
        private Pen outerPen;
        private ListItemColorScheme colorScheme;

        // Methods
        public ColorScheme(ListItemColorScheme colorScheme, Color north, Color south, Color contour)
        {
            this.colorScheme = colorScheme;
            // A 1-pixel-wide rectangle, Height - 3 tall (20 for a height of 23), sets the vertical
            // extent of the inner pen's gradient.
            this.model = new Rectangle(0, 0, 1, colorScheme.Height - 3);
            this.north = north;
            this.south = south;
            this.contour = contour;
        }

        // Properties
        public Color North
        {
            get { return this.north; }
        }
        public Color South
        {
            get { return this.south; }
        }
        public Color Contour
        {
            get { return this.contour; }
        }
        #region Help methods
        static private Color LightColor(Color overlayColor, int value)
        {
            // Fades the color by subtracting value from its alpha, clamped at 0, and lightens it
            // by value/100 through ControlPaint.Light. For example, alpha 200 with value 80 gives
            // alpha 120 and a lightening factor of 0.8.
            var alpha = overlayColor.A - value;
            if (alpha < 0) alpha = 0;
            return Color.FromArgb(alpha, ControlPaint.Light(overlayColor, (float)value / 100));
        }
        #endregion
        #region Managed properties
        public Pen InnerPen
        {
            get
            {
                // A new gradient pen is built only while both gradient colors are set and the
                // outer pen has not yet been created. Otherwise the stored pen is returned, which
                // is null if none was ever built. DrawBackground asks for InnerPen before
                // OuterPen, so the pen is built on the first paint.
                if (this.outerPen == null && this.north != Color.Empty && this.south != Color.Empty)
                {
                    LinearGradientBrush b = new LinearGradientBrush(model, LightColor(this.north, colorScheme.InnerReduce), LightColor(this.south, colorScheme.InnerReduce), LinearGradientMode.Vertical);
                    this.innerPen = new Pen(b);
                }
                return this.innerPen;
            }
        }
        public Pen OuterPen
        {
            get
            {
                // Created on first request from the contour color and kept in the scheme, so
                // repeated paints reuse one pen.
                if (this.outerPen == null)
                {
                    this.outerPen = new Pen(this.contour);
                }
                return this.outerPen;
            }
        }
        #endregion
        #region Methods
        public LinearGradientBrush CreateFillBrush(Rectangle rc)
        {
            // Each call returns a new brush sized to rc, which the caller must dispose. It returns
            // null when either gradient color is Color.Empty, as in the focus-only schemes.
            if (this.north != Color.Empty && this.south != Color.Empty)
            {
                return new LinearGradientBrush(rc, this.north, this.south, LinearGradientMode.Vertical);
            }
            return null;
        }
        #endregion
    }
}
