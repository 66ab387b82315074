/*
 * One line of a colour list box, built from text blocks that each carry a text colour, a
 * selected-state colour and an optional background. The line's full text joins the blocks in order
 * with no separator, and ToString returns that same text.
 */
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace WellaFen.RennoVik.Controls
{
    class ColorListBoxLine
    {
        List<ColorStringBlock> blocks = new List<ColorStringBlock>();

        public List<ColorStringBlock> Blocks
        {
            get { return blocks; }
        }
        
        public ColorListBoxLine()
        {
        }

        public void AddBlock(Color color, Color selectedColor, string text)
        {
            blocks.Add(new ColorStringBlock(color, selectedColor, Color.Empty, text));
        }

        public void AddBlock(Color color, Color selectedColor, Color backgroundColor, string text)
        {
            blocks.Add(new ColorStringBlock(color, selectedColor, backgroundColor, text));
        }

        /// <summary>
        /// Virtual so that subclasses can add to the text, and ToString follows any override. For
        /// example, blocks 'ab' and 'cd' give 'abcd'; with no blocks the result is an empty string.
        /// </summary>
        public virtual string BuildFullText()
        {
            StringBuilder buff = new StringBuilder();

            for (int i = 0; i < blocks.Count; i++)
            {
                buff.Append(blocks[i].Text);
            }

            return buff.ToString();
        }

        public override string ToString()
        {
            return this.BuildFullText();
        }

    }
}
