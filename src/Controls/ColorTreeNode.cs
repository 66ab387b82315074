namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// A line of colored text blocks that is a node of a tree drawn by TreeListBox.
    /// </summary>
    internal class ColorTreeNode : ColorListBoxLine
    {
        public ColorTreeNode()
        {
            this.Nodes = new ColorTreeNodeCollection(this);
        }

        public ColorTreeNodeCollection Nodes { get; private set; }

        /// <summary>
        /// The node that holds this one in its Nodes; null for a root.
        /// </summary>
        public ColorTreeNode Parent { get; internal set; }

        /// <summary>
        /// 0 for a root, one more for each parent above.
        /// </summary>
        public int Level
        {
            get { return this.Parent == null ? 0 : this.Parent.Level + 1; }
        }

        /// <summary>
        /// Position in the parent's Nodes; -1 for a root.
        /// </summary>
        public int Index
        {
            get { return this.Parent == null ? -1 : this.Parent.Nodes.IndexOf(this); }
        }

        public bool Expanded { get; set; }

        public object Tag { get; set; }
    }
}
