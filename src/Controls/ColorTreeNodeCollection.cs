using System.Collections.ObjectModel;
using System.Drawing;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// The child nodes of a ColorTreeNode; an added node gets the owner as its Parent.
    /// </summary>
    internal class ColorTreeNodeCollection : Collection<ColorTreeNode>
    {
        private readonly ColorTreeNode owner;

        public ColorTreeNodeCollection(ColorTreeNode owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Adds a child with one block of text in the list's own colors.
        /// </summary>
        public ColorTreeNode Add(string text)
        {
            ColorTreeNode node = new ColorTreeNode();
            node.AddBlock(Color.Empty, Color.Empty, text);
            this.Add(node);
            return node;
        }

        protected override void InsertItem(int index, ColorTreeNode item)
        {
            item.Parent = this.owner;
            base.InsertItem(index, item);
        }
    }
}
