using System.Drawing;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// One colored text run of a list line. Color.Empty means the list's own color.
    /// </summary>
    internal class ColorStringBlock
    {
        public ColorStringBlock(Color color, Color selectedColor, Color backgroundColor, string text)
        {
            this.Color = color;
            this.SelectedColor = selectedColor;
            this.BackgroundColor = backgroundColor;
            this.Text = text;
        }

        public Color Color { get; private set; }

        public Color SelectedColor { get; private set; }

        public Color BackgroundColor { get; private set; }

        public string Text { get; private set; }
    }
}
