/*
 * Holds SectionData in a list. The public Add and Remove call the owning PEFile before changing
 * the list, while AddCore appends without telling it.
 */
namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The sections of a PEFile in virtual address order. Add and Remove let the owner resize the
    /// comment area for the changed section table first.
    /// </summary>
    public class SectionDataCollection : IEnumerable<SectionData>
    {
        PEFile owner;
        /// <summary>
        /// List order is the order NTHeader.Encode enumerates when it lays the raw data out again.
        /// </summary>
        List<SectionData> items = new List<SectionData>();

        public SectionDataCollection(PEFile owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get
            {
                return this.items.Count;
            }
        }

        public SectionData this[int index]
        {
            get
            {
                return this.items[index];
            }
        }

        public void Add(SectionData section)
        {
            // The owner is called while the list still holds the old number of sections.
            this.owner.OnAddSection(section);
            this.items.Add(section);
        }

        public void Remove(SectionData section)
        {
            this.owner.OnRemoveSection(section);
            this.items.Remove(section);
        }

        /// <summary>
        /// Appends without the owner's OnAddSection call.
        /// </summary>
        internal void AddCore(SectionData section)
        {
            this.items.Add(section);
        }

        public IEnumerator<SectionData> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
