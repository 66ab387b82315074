namespace WellaFen.RennoVik.Utilities.Win32
{
    using System;
    using System.Runtime.InteropServices;

    //https://github.com/dotnet/winforms/issues/2716

    internal class Gdi32
    {
        /// <summary>
        /// Only static P/Invoke declarations live here, so no instance is ever created.
        /// </summary>
        private Gdi32()
        {
        }

        ///   <summary>
        ///   Saves the state of the specified device context (<i>hdc</i>) by copying data describing selected objects and graphic modes (such as the bitmap,
        ///   brush, palette, font, pen, region, drawing mode, and mapping mode) to a context stack.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/devcons_1h8u.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hdc">
        ///   A handle to the device context to save.
        ///   </param>
        ///   <returns>
        ///   If the function succeeds, the return value identifies the saved state.
        ///   If an error occurs, the return value is zero.
        ///   </returns>
        [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int32 SaveDC(IntPtr hdc);

        ///   <summary>
        ///   Restores the device context (<i>hdcDest</i>) to a previous state saved by the SaveDC function.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/devcons_1j5j.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hdc">
        ///   A handle to the device context to restore.
        ///   </param>
        ///   <param name="nSavedDC">
        ///   <para>
        ///   The device context state. To restore a saved state, specify the value returned by a previous call to SaveDC to identify the particular state,
        ///   or specify a value of minus one (–1) to restore the previous device context.
        ///   </para>
        ///   <para>
        ///   For other values of <i>nSavedDC</i>, if a specific instance of a device context does not exist, an error results. If a value of minus one (–1)
        ///   is not passed to the RestoreDC function to restore the previous device context, then the value passed must identify a device context that is
        ///   currently on the device context stack.
        ///   </para>
        ///   </param>
        ///   <returns>
        ///   If the function succeeds, the return value is nonzero.
        ///   <para>If an error occurs, the return value is zero.</para>
        ///   </returns>
        [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int32 RestoreDC(IntPtr hdc, Int32 nSavedDC);

        ///   <summary>
        ///   Creates a rectangular region.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/running.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="nLeftRect">
        ///   The x-coordinate of the upper-left corner of the region in device units.
        ///   </param>
        ///   <param name="nTopRect">
        ///   The y-coordinate of the upper-left corner of the region in device units.
        ///   </param>
        ///   <param name="nRightRect">
        ///   The x-coordinate of the lower-right corner of the region in device units.
        ///   </param>
        ///   <param name="nBottomRect">
        ///   The y-coordinate of the lower-right corner of the region in device units.
        ///   </param>
        ///   <returns>
        ///   <para>If the function succeeds, the return value is the handle to the newly created region.</para>
        ///   <para>If an error occurs, the return value is <see cref="ApiSpecificConstants.NullObject"/>.</para>
        ///   </returns>
        [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr CreateRectRgn(Int32 nLeftRect, Int32 nTopRect,
          Int32 nRightRect, Int32 nBottomRect);

        ///   <summary>
        ///   Combines two regions and stores the result in a third region.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/regions_59hj.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hrgnDest">
        ///   A handle to a new region with dimensions defined by combining two other regions. (This region must exist before CombineRgn is called.)
        ///   </param>
        ///   <param name="hrgnSrc1">
        ///   A handle to the first source region.
        ///   </param>
        ///   <param name="hrgnSrc2">
        ///   A handle to the second source region.
        ///   </param>
        ///   <param name="fnCombineMode">
        ///   <para>The mode in which the source regions are combined. This parameter <b>must</b> be set to one of the following predefined values:</para>
        ///   <list type="table">
        ///   <item>
        ///   <term>RGN_AND</term>
        ///   <description>Creates the intersection of the two combined regions.</description>
        ///   </item>
        ///   <item>
        ///   <term>RGN_COPY</term>
        ///   <description>Creates a copy of the region identified by <i>hrgnSrc1</i>.</description>
        ///   </item>
        ///   <item>
        ///   <term>RGN_DIFF</term>
        ///   <description>Combines the parts of <i>hrgnSrc1</i> that are not part of <i>hrgnSrc2.</i></description>
        ///   </item>
        ///   <item>
        ///   <term>RGN_OR</term>
        ///   <description>Creates the union of two combined regions.</description>
        ///   </item>
        ///   <item>
        ///   <term>RGN_XOR</term>
        ///   <description>Creates the union of two combined regions except for any overlapping areas.</description>
        ///   </item>
        ///   </list>
        ///   </param>
        ///   <returns>
        ///   <para>The return value specifies the type of the resulting region. This value can be one of the following values:</para>
        ///   <list type="table">
        ///   <item>
        ///   <term>NULLREGION</term>
        ///   <description>Region is empty.</description>
        ///   </item>
        ///   <item>
        ///   <term>SIMPLEREGION</term>
        ///   <description>Region is a single rectangle.</description>
        ///   </item>
        ///   <item>
        ///   <term>COMPLEXREGION</term>
        ///   <description>Region is more than a single rectangle.</description>
        ///   </item>
        ///   <item>
        ///   <term>ERROR</term>
        ///   <description>An error occurred. (GetLastError should be called to get the extended error code.)</description>
        ///   </item>
        ///   </list>
        ///   </returns>
        [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int32 CombineRgn(IntPtr hrgnDest, IntPtr hrgnSrc1,
          IntPtr hrgnSrc2, Int32 fnCombineMode);

        ///   <summary>
        ///   The GdiFlush function flushes the calling thread's current batch.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_9fmf.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <returns>
        ///   If the function succeeds, the return value is nonzero.
        ///   </returns>
        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern Boolean GdiFlush();

        ///   <summary>
        ///   The GetStockObject function retrieves a handle to one of the stock pens, brushes, fonts, or palettes.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_657t.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="fnObject">
        ///   <para>The type of stock object. This parameter can be one of the following values:</para>
        ///   <list type="table">
        ///   <item>
        ///   <term>BLACK_BRUSH</term>
        ///   <description>Black brush</description>
        ///   </item>
        ///   <item>
        ///   <term>DKGRAY_BRUSH</term>
        ///   <description>Dark gray brush</description>
        ///   </item>
        ///   <item>
        ///   <term>DC_BRUSH</term>
        ///   <description>Solid color brush. The default color is white.</description>
        ///   </item>
        ///   <item>
        ///   <term>GRAY_BRUSH</term>
        ///   <description>Gray brush</description>
        ///   </item>
        ///   <item>
        ///   <term>HOLLOW_BRUSH</term>
        ///   <description>Hollow brush (equivalent to NULL_BRUSH)</description>
        ///   </item>
        ///   <item>
        ///   <term>LTGRAY_BRUSH</term>
        ///   <description>Light gray brush</description>
        ///   </item>
        ///   <item>
        ///   <term>NULL_BRUSH</term>
        ///   <description>Null brush (equivalent to HOLLOW_BRUSH)</description>
        ///   </item>
        ///   <item>
        ///   <term>WHITE_BRUSH</term>
        ///   <description>White brush</description>
        ///   </item>
        ///   <item>
        ///   <term>BLACK_PEN</term>
        ///   <description>Black pen</description>
        ///   </item>
        ///   <item>
        ///   <term>DC_PEN</term>
        ///   <description>Solid pen color. The default color is black.</description>
        ///   </item>
        ///   <item>
        ///   <term>NULL_PEN</term>
        ///   <description>Null pen</description>
        ///   </item>
        ///   <item>
        ///   <term>WHITE_PEN</term>
        ///   <description>White pen</description>
        ///   </item>
        ///   <item>
        ///   <term>ANSI_FIXED_FONT</term>
        ///   <description>Windows fixed-pitch (monospace) system font</description>
        ///   </item>
        ///   <item>
        ///   <term>ANSI_VAR_FONT</term>
        ///   <description>Windows variable-pitch (proportional space) system font</description>
        ///   </item>
        ///   <item>
        ///   <term>DEVICE_DEFAULT_FONT</term>
        ///   <description>Device-dependent font</description>
        ///   </item>
        ///   <item>
        ///   <term>DEFAULT_GUI_FONT</term>
        ///   <description>Default font for user interface objects such as menus and dialog boxes. This is not guaranteed to be a stock object on all systems.</description>
        ///   </item>
        ///   <item>
        ///   <term>OEM_FIXED_FONT</term>
        ///   <description>OEM-dependent fixed-pitch (monospace) font</description>
        ///   </item>
        ///   <item>
        ///   <term>SYSTEM_FONT</term>
        ///   <description>System font. By default, the system uses the system font to draw menus, dialog box controls, and text. In Windows 95/98 and Windows NT 4.0 and later, the system font is a Tahoma font.</description>
        ///   </item>
        ///   <item>
        ///   <term>SYSTEM_FIXED_FONT</term>
        ///   <description>The same as OEM_FIXED_FONT, which is maintained for Windows 3.0 compatibility.</description>
        ///   </item>
        ///   <item>
        ///   <term>DEFAULT_PALETTE</term>
        ///   <description>Default palette. This palette consists of the static colors in the system palette.</description>
        ///   </item>
        ///   </list>
        ///   </param>
        ///   <returns>
        ///   <para>If the function succeeds, the return value is a handle to the requested logical object.</para>
        ///   <para>If an error occurs, the return value is NULL.</para>
        ///   </returns>
        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern IntPtr GetStockObject(Int32 fnObject);

        ///   <summary>
        ///   The SetTextColor function sets the text color for the specified device context to the specified color.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/fontext_59l6.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <remarks>
        ///   If the device cannot represent the specified color, the system sets the text color to the nearest physical color. The current text color is
        ///   a property of the device context.
        ///   </remarks>
        ///   <param name="hdc">
        ///   A handle to the device context.
        ///   </param>
        ///   <param name="crColor">
        ///   The color of the text.
        ///   </param>
        ///   <returns>
        ///   If the function succeeds, the return value is the previous text color as a COLORREF value.
        ///   <para>If the function fails, the return value is CLR_INVALID.</para>
        ///   </returns>
        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern Int32 SetTextColor(IntPtr hdc, Int32 crColor);

        ///   <summary>
        ///   The SelectObject function selects an object into the specified device context (DC). The new object replaces the previous object of the same type.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_5t58.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hDC">
        ///   A handle to the DC.
        ///   </param>
        ///   <param name="hObject">
        ///   A handle to the object to be selected into the DC. The specified object must have been created by using one of the following functions:
        ///   <list type="table">
        ///   <item>
        ///   <description>AddFontResource</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateBitmap</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateBitmapIndirect</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateBrushIndirect</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateCompatibleBitmap</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateDIBitmap</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateDIBPatternBrush</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateDIBPatternBrushPt</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateEllipticRgn</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateEllipticRgnIndirect</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateFont</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateFontIndirect</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateHatchBrush</description>
        ///   </item>
        ///   <item>
        ///   <description>CreatePatternBrush</description>
        ///   </item>
        ///   <item>
        ///   <description>CreatePenIndirect</description>
        ///   </item>
        ///   <item>
        ///   <description>CreatePolygonRgn</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateRectRgn</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateRectRgnIndirect</description>
        ///   </item>
        ///   <item>
        ///   <description>CreateSolidBrush</description>
        ///   </item>
        ///   <item>
        ///   <description>GetStockObject</description>
        ///   </item>
        ///   </list>
        ///   </param>
        ///   <returns>
        ///   <para>If the selected object is not a region and the function succeeds, the return value is the handle of the object being replaced.
        ///   If the selected object is a region and the function succeeds, the return value is either SIMPLEREGION, COMPLEXREGION, or NULLREGION.</para>
        ///   <para>If an error occurs and the selected object is not a region, the return value is NULL. Otherwise, it is GDI_ERROR.</para>
        ///   </returns>
        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        ///   <summary>
        ///   The SetBkColor function sets the current background color to the specified color value, or to the nearest physical color if the device cannot represent the specified color value.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_2anw.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hdc">
        ///   Handle to the device context.
        ///   </param>
        ///   <param name="crColor">
        ///   New background color.
        ///   </param>
        ///   <returns>
        ///   If the function succeeds, the return value specifies the previous background color as a COLORREF value.
        ///   <para>If the function fails, the return value is CLR_INVALID.</para>
        ///   </returns>
        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern Int32 SetBkColor(IntPtr hdc, Int32 crColor);

        ///   <summary>
        ///   Sets the background mix mode of the specified device context. The background mix mode is used with text, hatched brushes, and pen styles that are not solid lines.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_7dby.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <remarks>
        ///   The SetBkMode and SetBkColor functions under Windows NT/2000/XP, affect the brush origin. You must reselect the brush after calling one of these functions.
        ///   <para>You can call the GetBkMode function to retrieve the current background mix mode.</para>
        ///   </remarks>
        ///   <param name="hdc">
        ///   <para>Device context</para>
        ///   </param>
        ///   <param name="iBkMode">
        ///   <para>The background mode. This parameter can be one of these values:</para>
        ///   <list type="table">
        ///   <listheader>
        ///   <term>Value</term>
        ///   <description>Description</description>
        ///   </listheader>
        ///   <item>
        ///   <term>OPAQUE</term>
        ///   <description>Background is filled with the current background color before the text, hatched brush, or pen is drawn.</description>
        ///   </item>
        ///   <item>
        ///   <term>TRANSPARENT</term>
        ///   <description>Background remains untouched.</description>
        ///   </item>
        ///   </list>
        ///   </param>
        ///   <returns>If the function succeeds, the return value specifies the previous background mode.
        ///   <para>If the function fails, the return value is zero.</para></returns>
        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern Int32 SetBkMode(IntPtr hdc, Int32 iBkMode);

        ///   <summary>
        ///   The GetTextExtentExPoint function retrieves the number of characters in a specified string that will fit within a specified space and fills an array with the text extent for each of those characters.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/fontext_5aoz.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hdc">
        ///   Handle to the device context.
        ///   </param>
        ///   <param name="lpszStr">
        ///   Pointer to the string to be checked.
        ///   </param>
        ///   <param name="cchString">
        ///   Length of the string. GetTextExtentExPoint uses this character count to process the string.
        ///   </param>
        ///   <param name="nMaxExtent">
        ///   Maximum width (in logical units) of the formatted string.
        ///   </param>
        ///   <param name="lpnFit">
        ///   Pointer to an integer that receives the maximum number of characters that will fit in the space specified by nMaxExtent; also includes any trailing white space.
        ///   </param>
        ///   <param name="alpDx">
        ///   Pointer to an integer array that receives partial string extents, which enable an application to fit as much text as possible on a line.
        ///   Each integer represents the full text extent (from the beginning of the line) of the string up to and including the corresponding character in lpszStr.
        ///   That is, each integer n contains the extent of characters 0 through n. When the function returns, the lpnFit parameter contains the
        ///   number of integers filled in.
        ///   </param>
        ///   <param name="lpSize">
        ///   Receives the dimensions of the string.
        ///   </param>
        ///   <returns>
        ///   If the function succeeds, the return value is nonzero, and the size of the string is filled in the SIZE structure pointed to by lpSize.
        ///   <para>If the function fails, the return value is zero.</para>
        ///   </returns>
        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern Boolean GetTextExtentExPoint(IntPtr hdc, String lpszStr,
          Int32 cchString, Int32 nMaxExtent, IntPtr lpnFit, IntPtr alpDx, out SIZE lpSize);

        ///   <summary>
        ///   The GetTextExtentPoint32 function computes the width and height of the specified string of text.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/fontext_8input.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hdc">
        ///   Handle to the device context.
        ///   </param>
        ///   <param name="lpString">
        ///   Pointer to the string to compute the extent for.
        ///   </param>
        ///   <param name="cbString">
        ///   Number of characters in the string.
        ///   </param>
        ///   <param name="lpSize">
        ///   Pointer to the size structure.
        ///   </param>
        ///   <returns>
        ///   True if the function succeeds, false otherwise.
        ///   </returns>
        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern Boolean GetTextExtentPoint32(IntPtr hdc, String lpString, Int32 cbString,
          out SIZE lpSize);

        ///   <summary>
        ///   The DeleteObject function deletes a logical pen, brush, font, bitmap, or, only under Windows NT 4.0 or later,
        ///   a palette, freeing all system resources associated with the object. After the object is deleted,
        ///   the specified handle is no longer valid.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_1v8f.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hObject">
        ///   Handle to a logical pen, brush, font, bitmap, region, or palette to delete.
        ///   </param>
        ///   <returns>
        ///   If the function succeeds, the return value is nonzero.
        ///   <para>If the specified handle is not valid or is currently selected into a DC, the return value is zero.</para>
        ///   </returns>
        [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr DeleteObject(IntPtr hObject);

        ///   <summary>
        ///   Creates a memory device context (DC) compatible with the specified device.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_3vdy.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hDC">
        ///   A handle to an existing DC. If this handle is NULL, the function creates a memory DC compatible with the application's current screen.
        ///   </param>
        ///   <returns>
        ///   If the function succeeds, the return value is the handle of a memory DC.
        ///   <para>If an error occurs, the return value is NULL.</para>
        ///   </returns>
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        ///   <summary>
        ///   Deletes the specified device context (DC).
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_7f6l.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hdc">
        ///   A handle to the device context.
        ///   </param>
        ///   <returns>
        ///   If the function succeeds, the return value is nonzero.
        ///   <para>If an application attempts to delete a device context that was not created using the CreateDC or CreateCompatibleDC function, the DeleteDC function fails.</para>
        ///   </returns>
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        public static extern Boolean DeleteDC(IntPtr hdc);

        ///   <summary>
        ///   The CreateCompatibleBitmap function creates a bitmap compatible with the device that is associated with the specified device context.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_10i7.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hDC">
        ///   A handle to a device context.
        ///   </param>
        ///   <param name="width">
        ///   <para>The bitmap width, in pixels.</para>
        ///   </param>
        ///   <param name="height">
        ///   <para>The bitmap height, in pixels.</para>
        ///   </param>
        ///   <returns>
        ///   If the function succeeds, the return value is a handle to the compatible bitmap (DDB).
        ///   <para>If the function fails, the return value is NULL.</para>
        ///   </returns>
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, Int32 width, Int32 height);

        ///   <summary>
        ///   The BitBlt function performs a bit-block transfer of the color data corresponding to a rectangle of pixels from the specified source device context into a destination device context.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_7f52.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hObject">
        ///   A handle to the destination device context.
        ///   </param>
        ///   <param name="nXDest">
        ///   The x-coordinate, in logical units, of the upper-left corner of the destination rectangle.
        ///   </param>
        ///   <param name="nYDest">
        ///   The y-coordinate, in logical units, of the upper-left corner of the destination rectangle.
        ///   </param>
        ///   <param name="nWidth">
        ///   The width, in logical units, of the source and destination rectangles.
        ///   </param>
        ///   <param name="nHeight">
        ///   The height, in logical units, of the source and the destination rectangles.
        ///   </param>
        ///   <param name="hObjSource">
        ///   A handle to the source device context.
        ///   </param>
        ///   <param name="nXSrc">
        ///   The x-coordinate, in logical units, of the upper-left corner of the source rectangle.
        ///   </param>
        ///   <param name="nYSrc">
        ///   The y-coordinate, in logical units, of the upper-left corner of the source rectangle.
        ///   </param>
        ///   <param name="dwRop">
        ///   <para>A raster-operation code. These codes define how the color data for the source rectangle is to be combined with the color data for the destination rectangle to achieve the final color.</para>
        ///   <para>One of the RasterOperations values.</para>
        ///   </param>
        ///   <returns>
        ///   If the function succeeds, the return value is nonzero.
        ///   <para>If the function fails, the return value is zero.</para>
        ///   </returns>
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        public static extern Boolean BitBlt(IntPtr hObject, Int32 nXDest, Int32 nYDest, Int32 nWidth, Int32 nHeight,
          IntPtr hObjSource, Int32 nXSrc, Int32 nYSrc, RasterOperations dwRop);

        ///   <summary>
        ///   The GetPixel function retrieves the red, green, blue (RGB) color value of the pixel at the specified coordinates.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_3rsr.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hdc">
        ///   A handle to the device context.
        ///   </param>
        ///   <param name="x">
        ///   The x-coordinate, in logical units, of the pixel to be examined.
        ///   </param>
        ///   <param name="y">
        ///   The y-coordinate, in logical units, of the pixel to be examined.
        ///   </param>
        ///   <returns>
        ///   <para>If the function succeeds, the return value is the RGB value for the color of the pixel at the specified coordinates.</para>
        ///   <para>If the function fails, the return value is CLR_INVALID, which is a color reference that does not specify a valid RGB value.</para>
        ///   </returns>
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        public static extern Int32 GetPixel(IntPtr hdc, Int32 x, Int32 y);

        ///   <summary>
        ///   The ExcludeClipRect function creates a new clipping region that consists of the existing clipping region minus the specified rectangle.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/clipping_9eq6.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hdc">
        ///   A handle to the device context.
        ///   </param>
        ///   <param name="left">
        ///   The x-coordinate, in logical units, of the upper-left corner of the rectangle.
        ///   </param>
        ///   <param name="top">
        ///   The y-coordinate, in logical units, of the upper-left corner of the rectangle.
        ///   </param>
        ///   <param name="right">
        ///   The x-coordinate, in logical units, of the lower-right corner of the rectangle.
        ///   </param>
        ///   <param name="bottom">
        ///   The y-coordinate, in logical units, of the lower-right corner of the rectangle.
        ///   </param>
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        public static extern void ExcludeClipRect(IntPtr hdc, Int32 left, Int32 top, Int32 right, Int32 bottom);

        ///   <summary>
        ///   The IntersectClipRect function creates a new clipping region from the intersection of the current clipping region and the specified rectangle.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/clipping_14u8.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hdc">
        ///   A handle to the device context.
        ///   </param>
        ///   <param name="left">
        ///   The x-coordinate, in logical units, of the upper-left corner of the rectangle.
        ///   </param>
        ///   <param name="top">
        ///   The y-coordinate, in logical units, of the upper-left corner of the rectangle.
        ///   </param>
        ///   <param name="right">
        ///   The x-coordinate, in logical units, of the lower-right corner of the rectangle.
        ///   </param>
        ///   <param name="bottom">
        ///   The y-coordinate, in logical units, of the lower-right corner of the rectangle.
        ///   </param>
        ///   <returns>
        ///   <para>The return value specifies the new clipping region's type.</para>
        ///   <para>It can be NULLREGION, SIMPLEREGION, COMPLEXREGION, or ERROR.</para>
        ///   </returns>
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        public static extern Int32 IntersectClipRect(IntPtr hdc, Int32 left, Int32 top, Int32 right, Int32 bottom);

        ///   <summary>
        ///   The SelectClipRgn function selects a region as the current clipping region for the specified device context.
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_36zu.asp">MSDN</a> for more information.</p>
        ///   </summary>
        ///   <param name="hdc">
        ///   Handle to the device context.
        ///   </param>
        ///   <param name="hrgn">
        ///   A handle to the region to be selected.
        ///   </param>
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        public static extern void SelectClipRgn(IntPtr hdc, IntPtr hrgn);

        ///   <summary>
        ///   Draws formatted text in the specified rectangle. It formats the text according to the specified method (expanding tabs, justifying characters, breaking lines, and so forth).
        ///   <p>Please see <a href="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/fontext_8q8a.asp">MSDN</a> for more info.</p>
        ///   </summary>
        ///   <param name="hdc">
        ///   A handle to the device context.
        ///   </param>
        ///   <param name="text">
        ///   <para>A reference to the string that contains the text to draw</para>
        ///   <para>If the format is DT_MODIFYSTRING, the function may add up to four additional characters to this string.</para>
        ///   <para>The buffer containing the string should be large enough to accommodate these extra characters.</para>
        ///   </param>
        ///   <param name="textLen">
        ///   <para>The length, in characters, of the string. If nCount is -1, then the lpchText parameter is assumed to be a pointer to a null-terminated string and DrawText computes the character count automatically.</para>
        ///   </param>
        ///   <param name="gdiRect">
        ///   <para>A RECT structure that contains the rectangle, in logical coordinates, in which the text is to be formatted.</para>
        ///   </param>
        ///   <param name="format">
        ///   <para>The method of formatting the text. This parameter must be a combination of one or more of the following values:</para>
        ///   <list type="table">
        ///   <item>
        ///   <term>DT_BOTTOM</term>
        ///   <description> Justifies the text to the bottom of the rectangle. This value must be combined with DT_SINGLELINE.</description>
        ///   </item>
        ///   <item/>
        ///   <item>
        ///   <term>DT_CALCRECT</term>
        ///   <description>
        ///   <para> Determines the width and height of the rectangle. If there are multiple lines of text, DrawText uses the width of the rectangle pointed to by the lpRect parameter and extends the base of the rectangle to bound the last line of text. If there is only one line of text, DrawText  modifies the right side of the rectangle so that it bounds the last character in the line. In either case, DrawText returns the height of the formatted text but does not draw the text.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_CENTER</term>
        ///   <description>Centers text horizontally in the rectangle.</description>
        ///   </item>
        ///   <item>
        ///   <term>DT_EDITCONTROL</term>
        ///   <description>
        ///   <para> Duplicates the text-displaying characteristics of a multiline edit control. Specifically, the average character width and the height of the lines of text are the same as in a multiline edit control, and the function breaks words at the end of a line and displays a partially visible last line.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_END_ELLIPSIS</term>
        ///   <description>Truncates any text that does not fit in the rectangle and adds ellipses at the end.</description>
        ///   </item>
        ///   <item>
        ///   <term>DT_PATH_ELLIPSIS</term>
        ///   <description>
        ///   <para> Replaces part of the given string with ellipses, if necessary, so that the result fits in the specified rectangle. The given string is not modified unless the DT_MODIFYSTRING flag is specified.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_EXPANDTABS</term>
        ///   <description>
        ///   <para> Expands tab characters. The default number of characters per tab is eight.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_EXTERNALLEADING</term>
        ///   <description>
        ///   <para> Includes the font external leading in line height. Normally, external</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_LEFT</term>
        ///   <description>Aligns text to the left.</description>
        ///   </item>
        ///   <item>
        ///   <term>DT_MODIFYSTRING</term>
        ///   <description>
        ///   <para>Modifies the given string to match the displayed text. This flag has no effect unless the DT_END_ELLIPSIS or DT_PATH_ELLIPSIS flag is specified.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_NOCLIP</term>
        ///   <description>
        ///   <para>Draws without clipping. DrawText is somewhat faster when DT_NOCLIP is used.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_NOFULLWIDTHCHARBREAK</term>
        ///   <description>
        ///   <para>Prevents a line break at a DBCS (double-wide character string), so that the line breaking rule is equivalent to SBCS strings. For example, this can be used in Korean windows, for more readale texts.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_NOPREFIX</term>
        ///   <description>
        ///   <para> Turns off processing of prefix characters. Normally, DrawText  interprets the mnemonic-prefix character  as a directive to underscore the character that follows, and the mnemonic-prefix character &amp; as a directive to print the ampersand. By specifying DT_NOPREFIX, this processing is turned off.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_NOPREFIX</term>
        ///   <description>
        ///   <para> Turns off processing of prefix characters. Normally, DrawText interprets the mnemonic-prefix character &amp; as a directive to underscore the character that follows, and the mnemonic-prefix character &amp;&amp; as a directive to print a single &amp;. By specifying DT_NOPREFIX, this processing is turned off.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_RIGHT</term>
        ///   <description>
        ///   <para> Aligns text to the right.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_RTLREADING</term>
        ///   <description>
        ///   <para> Layout in right-to-left reading order for bi-directional text when the font selected into the hdc is a Hebrew or Arabic font. The default reading order for all text is left-to-right.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_SINGLELINE</term>
        ///   <description>
        ///   <para> Displays text on a single line only. Carriage returns and line feeds do not break the line.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_TABSTOP</term>
        ///   <description>
        ///   <para> Sets tab stops. The high-order byte of nFormat is the number of characters for each tab. The default number of characters per tab is eight</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_TOP</term>
        ///   <description>
        ///   <para> Justifies the text to the top of the rectangle.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_VCENTER</term>
        ///   <description>
        ///   <para> Centers text vertically. This value is used only with the DT_SINGLELINE value.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_WORD_ELLIPSIS</term>
        ///   <description>
        ///   <para> Truncates any word that does not fit in the rectangle and adds ellipses.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_WORDBREAK</term>
        ///   <description>
        ///   <para> Breaks words. Lines are automatically broken between words if a word would extend past the edge of the rectangle specified by the lpRect parameter. A carriage return-line feed also breaks the line.</para>
        ///   </description>
        ///   </item>
        ///   <item>
        ///   <term>DT_RASPRINTER</term>
        ///   <description>
        ///   <para>Use the font metrics provided by the raster printer supplied in the associated LOGFONT structure. This flag appears only in Windows 2000 and later.</para>
        ///   </description>
        ///   </item>
        ///   </list>
        ///   </param>
        ///   <remarks>
        ///   If the selected font is too large for the specified rectangle, the DrawText function does not attempt to substitute a smaller font.
        ///   If nCount is -1, the string specified by the lpString parameter must be null-terminated.
        ///   <p>The SetTextAlign function specifies the relationship between the current position and the bounding rectangle pointed to by lpRect (DT_TOP, DT_LEFT, or DT_RIGHT).</p>
        ///   </remarks>
        ///   <returns>
        ///   If the function succeeds, the return value is the height of the text in logical units.
        ///   </returns>
        [DllImport("USER32.dll", CharSet = CharSet.Auto)]
        public static extern Int32 DrawText(IntPtr hdc, String text, Int32 textLen, ref RECT gdiRect, Int32 format);

        /// <summary>
        /// These are raster-operation codes passed unchanged as BitBlt's dwRop. Int32 matches the
        /// width of that parameter.
        /// </summary>
        public enum RasterOperations : Int32
        {
            /// <summary>
            /// Copies the source over the destination.
            /// </summary>
            SRCCOPY = 0x00CC0020,
            /// <summary>
            /// Combines source and destination with OR.
            /// </summary>
            SRCPAINT = 0x00EE0086,
            /// <summary>
            /// Combines source and destination with AND.
            /// </summary>
            SRCAND = 0x008800C6,
            /// <summary>
            /// Combines source and destination with XOR.
            /// </summary>
            SRCINVERT = 0x00660046,
            /// <summary>
            /// Takes the source AND the inverted destination.
            /// </summary>
            SRCERASE = 0x00440328,
            /// <summary>
            /// Copies the inverted source.
            /// </summary>
            NOTSRCCOPY = 0x00330008,
            /// <summary>
            /// Inverts the result of source OR destination.
            /// </summary>
            NOTSRCERASE = 0x001100A6,
            /// <summary>
            /// Takes the source AND the selected brush.
            /// </summary>
            MERGECOPY = 0x00C000CA,
            /// <summary>
            /// Takes the inverted source OR the destination.
            /// </summary>
            MERGEPAINT = 0x00BB0226,
            /// <summary>
            /// Copies the selected brush.
            /// </summary>
            PATCOPY = 0x00F00021,
            /// <summary>
            /// Combines the brush, the inverted source and the destination with OR.
            /// </summary>
            PATPAINT = 0x00FB0A09,
            /// <summary>
            /// Combines the brush and the destination with XOR.
            /// </summary>
            PATINVERT = 0x005A0049,
            /// <summary>
            /// Inverts the destination and ignores the source.
            /// </summary>
            DSTINVERT = 0x00550009,
            /// <summary>
            /// Fills with black.
            /// </summary>
            BLACKNESS = 0x00000042,
            /// <summary>
            /// Fills with white.
            /// </summary>
            WHITENESS = 0x00FF0062,
        }
    }
}
