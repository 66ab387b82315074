/*
 * Builds theme elements of the MENU class for drawing menus, grouped by part: each nested class
 * holds one part number and each property one state of it. Every get creates a new
 * VisualStyleElement from the class name, part and state, so asking twice gives equal values that
 * are not the same object.
 */
using System.Windows.Forms.VisualStyles;

namespace WellaFen.RennoVik.Utilities.ViewStyles
{
    /// <summary>
    /// Parts and states of the MENU theme class.
    /// </summary>
    internal static class VisualStyleMenu
    {
        /// <summary>
        /// A VisualStyleRenderer built from any of these elements throws when the current theme
        /// lacks the class, part or state, so callers check VisualStyleRenderer.IsElementDefined
        /// first.
        /// </summary>
        private const string ClassName = "MENU";

        public static class Background
        {
            public static VisualStyleElement Active { get { return VisualStyleElement.CreateElement(ClassName, 7, 1); } }
        }

        public static class PopupBackground
        {
            public static VisualStyleElement Normal { get { return VisualStyleElement.CreateElement(ClassName, 9, 0); } }
        }

        public static class PopupCheckBackground
        {
            public static VisualStyleElement Bitmap { get { return VisualStyleElement.CreateElement(ClassName, 12, 3); } }
        }

        public static class PopupGutter
        {
            public static VisualStyleElement Normal { get { return VisualStyleElement.CreateElement(ClassName, 13, 0); } }
        }

        public static class PopupItem
        {
            public static VisualStyleElement Normal { get { return VisualStyleElement.CreateElement(ClassName, 14, 1); } }
            /// <summary>
            /// Hot and DisabledHot are separate states, so the caller picks one from both the
            /// enabled and the hot flag.
            /// </summary>
            public static VisualStyleElement Hot { get { return VisualStyleElement.CreateElement(ClassName, 14, 2); } }
            public static VisualStyleElement Disabled { get { return VisualStyleElement.CreateElement(ClassName, 14, 3); } }
            public static VisualStyleElement DisabledHot { get { return VisualStyleElement.CreateElement(ClassName, 14, 4); } }
        }

        public static class PopupSeparator
        {
            public static VisualStyleElement Normal { get { return VisualStyleElement.CreateElement(ClassName, 15, 0); } }
        }

        public static class PopupSubMenu
        {
            public static VisualStyleElement Normal { get { return VisualStyleElement.CreateElement(ClassName, 16, 1); } }
            public static VisualStyleElement Disabled { get { return VisualStyleElement.CreateElement(ClassName, 16, 2); } }
        }
    }
}
