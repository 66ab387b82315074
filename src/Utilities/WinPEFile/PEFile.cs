/*
 * Parses a Windows PE file into a chain of blocks and writes it back. InitializeFile reads, in
 * file order, the DOS header, the DOS stub up to the COFF offset, the NT header, the section
 * table, a comment block from the end of that table to the first section's raw data, every
 * section's data and any trailing bytes, then attaches each data directory to the block that holds
 * it. Saving first re-encodes the headers from the blocks' current sizes and then writes the
 * blocks in that same order. Adding or removing a section calls back here to refit the comment
 * block to the file alignment.
 */
namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    public sealed class PEFile
    {
        string fileName;
        DOSHeader dosHeader;
        /// <summary>
        /// Bytes between the end of the DOS header and the COFF offset.
        /// </summary>
        UserDataBlock dosStub;
        NTHeader ntHeader;
        /// <summary>
        /// Bytes after the section table up to the first section's raw data; resizing it is checked
        /// in CommentBlock_SizeChanging.
        /// </summary>
        UserDataBlock commentBlock;
        /// <summary>
        /// Bytes after the last section's raw data; the security directory must lie inside this
        /// block.
        /// </summary>
        UserDataBlock fileEndBlock;
        SectionDataCollection sectionsList;
        /// <summary>
        /// Only ever set to true in this class, by UserModified.
        /// </summary>
        bool userModified = false;

        private PEFile()
        {
        }

        /// <summary>
        /// An empty name also throws ArgumentNullException. The file is opened read-only and closed
        /// again before the constructor returns, and any layout error found while parsing reaches
        /// the caller as an exception.
        /// </summary>
        public PEFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            if (!File.Exists(fileName))
            {
                throw new ArgumentException(string.Format("File not found '{0}'", fileName));
            }

            this.fileName = fileName;
            this.InitializeFile();
        }

        public string FileName
        {
            get
            {
                return this.fileName;
            }
        }

        public SectionDataCollection Sections
        {
            get
            {
                return this.sectionsList;
            }
        }

        public NTHeader NtHeader
        {
            get
            {
                return this.ntHeader;
            }
        }

        public UserDataBlock CommentBlock
        {
            get
            {
                return this.commentBlock;
            }
        }

        private void InitializeFile()
        {
            using (FileStream fileStream = new FileStream(this.fileName, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader reader = new BinaryReader(fileStream)) 
                {
                    this.dosHeader = new DOSHeader(reader);

                    // With COFFOffset 0x80 and a 0x40-byte DOS header the stub is 0x40 bytes; an
                    // offset inside the header gives 0 rather than a negative size.
                    int dosStubSize = Math.Max(0, this.dosHeader.COFFOffset - this.dosHeader.BlockSize);
                    this.dosStub = new UserDataBlock("DOSStub", reader, dosStubSize);

                    this.ntHeader = new NTHeader(reader, this.dosHeader);

                    // The section headers are read one after another, directly following the NT
                    // header.
                    var sectionHeaders = new SectionHeader[this.ntHeader.COFFHeader.NumberOfSections];
                    for (int i = 0; i < sectionHeaders.Length; i++)
                    {
                        sectionHeaders[i] = new SectionHeader(reader);
                    }

                    // Validation runs on the table in file order, so it can throw before any
                    // sorting happens.
                    this.ValidateSectionHeaders(sectionHeaders);
                    Array.Sort(sectionHeaders, this.SortHeadersBySequence); // The section are not required in VA, so we must perform at least a minimal ordering here.

                    int commentSize = 0;
                    // The comment area extend from the headers, to the start of the first block of data.
                    for (int i = 0; i < sectionHeaders.Length; i++)
                    {
                        if (sectionHeaders[i].PointerToRawData != 0)
                        {
                            // Sections with no raw data (pointer 0) are skipped. For example, with
                            // the table ending at 0x1F8 and the first raw data at 0x400, the
                            // comment is 0x208 bytes; it is 0 if no section has raw data.
                            commentSize = sectionHeaders[i].PointerToRawData - (int)reader.BaseStream.Position;
                            break;
                        }
                    }
                    this.commentBlock = new UserDataBlock("Comment", reader, commentSize);
                    // Subscribed so that any later resize is checked against the header size limit
                    // and marks the file as modified.
                    this.commentBlock.Data.SizeChanging += this.CommentBlock_SizeChanging;

                    this.sectionsList = new SectionDataCollection(this);
                    for (int i = 0; i < sectionHeaders.Length; i++)
                    {
                        // The last section gets int.MaxValue as its virtual bound and 0 as its raw
                        // bound.
                        int virtualBoundSize = int.MaxValue;
                        int rawBoundStart = 0;

                        if (i < sectionHeaders.Length - 1)
                        {
                            // The virtual bound is the next section's VirtualAddress, and the raw
                            // bound is the first later section that has raw data, skipping those
                            // with pointer 0.
                            virtualBoundSize = sectionHeaders[i + 1].VirtualAddress;
                            for (int j = i + 1; j < sectionHeaders.Length; j++)
                            {
                                rawBoundStart = sectionHeaders[j].PointerToRawData;
                                if (rawBoundStart != 0)
                                {
                                    break;
                                }
                            }
                        }

                        this.sectionsList.AddCore(new SectionData(sectionHeaders[i], this, virtualBoundSize, rawBoundStart, reader));
                    }

                    int remainExtraDataSize = 0;
                    // The file extra data block start after the last section raw content.
                    for(int i=this.sectionsList.Count - 1; i >= 0; i--)
                    {
                        var sectionData = this.sectionsList[i];
                        if (sectionData.SectionHeader.PointerToRawData != 0)
                        {
                            // The trailing block is everything from where the reader stands after
                            // the sections to end of file, but only if some section has raw data;
                            // otherwise it is empty.
                            remainExtraDataSize = (int)(reader.BaseStream.Length - reader.BaseStream.Position);
                            break;
                        }
                    }
                    this.fileEndBlock = new UserDataBlock("File Extra", reader, remainExtraDataSize);

                    var sectionAlignment = this.NtHeader.PEHeader.SectionAlignment;

                    // Apply the Image data directories to respective content sections.
                    foreach (var dir in this.ntHeader.PEHeader.ImageDataDirectories)
                    {
                        // A zero VirtualAddress marks an unused directory entry.
                        if (dir.VirtualAddress == 0)
                        {
                            continue;
                        }

                        if (dir.Type == ImageDirectoryEntries.IMAGE_DIRECTORY_ENTRY_SECURITY)
                        {
                            // The security directory is a special case, where the VirtualAddress is a raw file offset.
                            if (dir.VirtualAddress < this.fileEndBlock.StartOffset)
                            {
                                // The security data must start at or after the trailing block's
                                // start and, below, end no later than its end.
                                throw new Exception("The Security data offset is pointing whitin PE sections.");
                            }

                            if (dir.VirtualAddress + dir.Size > this.fileEndBlock.EndOffset)
                            {
                                throw new Exception("The Security data is incomplete due EOF.");
                            }

                            // The destination must be the file end block, which already exist.
                            this.fileEndBlock.AssociateImageDirectory(dir);
                            continue;
                        }

                        if (dir.Type == ImageDirectoryEntries.IMAGE_DIRECTORY_ENTRY_BOUND_IMPORT)
                        {
                            // Both the first byte and the last byte (VirtualAddress + Size - 1)
                            // must fall inside the comment block.
                            if (this.commentBlock.ContainsOffset(dir.VirtualAddress) == false)
                            {
                                throw new Exception("The Security data offset is pointing whitin PE sections.");
                            }

                            if (this.commentBlock.ContainsOffset(dir.VirtualAddress + (dir.Size - 1)) == false)
                            {
                                throw new Exception("The Security data is incomplete due EOF.");
                            }

                            // The destination must be the comment block.
                            this.commentBlock.AssociateImageDirectory(dir);
                            continue;
                        }

                        // Any other directory is placed in the first section whose
                        // [VirtualAddress, VirtualAddress + VirtualSize) range holds its RVA.
                        var sectionData = this.RvaToSection(dir.VirtualAddress);
                        if (sectionData == null)
                        {
                            throw new Exception(string.Format("Unable to find a section in PE file which includes the RVA 0x{0:X8}", dir.VirtualAddress));
                        }

                        var rvaPadding = dir.VirtualAddress - sectionData.SectionHeader.VirtualAddress;

                        // The VirtualSize of the section, de facto does not include the padding.
                        var alignedVirtualSize = WinPEUtilities.AlignValue(sectionData.SectionHeader.VirtualSize, sectionAlignment);

                        // The directory may use the section's aligned size. For example, a section
                        // at 0x1000 with an aligned size of 0x2000 and a directory at 0x1800 has
                        // 0x2000 - 0x800 = 0x1800 bytes of room, so a Size of 0x1900 overflows by
                        // 0x100 and throws.
                        var contentOverfow = Math.Max(0, dir.Size - (alignedVirtualSize - rvaPadding));
                        if (contentOverfow > 0)
                        {
                            throw new Exception(string.Format("The directory '{0}' overrun the source section '{1}' raw data (padding ignored).", dir.Description, sectionData.SectionHeader.Name));
                        }

                        sectionData.AssociateImageDirectory(dir);
                    }
                }
            }
        }

        void CommentBlock_SizeChanging(object sender, StreamSizeChangingEventArgs e)
        {
            // The headers end after the COFF offset, the PE signature (a uint), the file header,
            // the optional header and one section header per section. The comment block starts
            // there, so with headerStart 0x1F0 the comment may grow to 0xE10 bytes before reaching
            // 0x1000.
            int headerStart = this.dosHeader.COFFOffset + Marshal.SizeOf(typeof(uint)) + Marshal.SizeOf(typeof(IMAGE_FILE_HEADER)) + this.ntHeader.COFFHeader.SizeOfOptionalHeader + this.sectionsList.Count * Marshal.SizeOf(typeof(IMAGE_SECTION_HEADER));
            int headerEnd = headerStart + e.NewSize;

            if (headerEnd > 4096)
            {
                throw new Exception("Header size limit reached {0x1000}");
            }

            this.UserModified();
        }

        /// <summary>
        /// Orders section headers by ascending VirtualAddress; equal addresses compare as 0.
        /// </summary>
        int SortHeadersBySequence(SectionHeader hdr1, SectionHeader hdr2)
        {
            if (hdr1.VirtualAddress == hdr2.VirtualAddress)
            {
                return 0;
            }

            if (hdr1.VirtualAddress > hdr2.VirtualAddress)
            {
                return 1;
            }

            return -1;
        }

        /// <summary>
        /// Requires virtual ranges in ascending order with no overlap, where the previous
        /// VirtualAddress + VirtualSize must not pass the next VirtualAddress. Raw ranges are
        /// compared only between sections that both have raw data; lastItemRAW moves to the current
        /// section when it has raw data or when the tracked one has none. For example, a section at
        /// 0x1000 with VirtualSize 0x1200 followed by one at 0x2000 throws for overlap.
        /// </summary>
        void ValidateSectionHeaders(SectionHeader[] sectionsHeaders)
        {
            SectionHeader lastItemVA = null;
            SectionHeader lastItemRAW = null;

            foreach (var section in sectionsHeaders) 
            {
                if (lastItemVA == null)
                {
                    lastItemVA = section;
                    lastItemRAW = section;
                }
                else
                {
                    if (lastItemVA.VirtualAddress > section.VirtualAddress)
                    {
                        throw new Exception(string.Format("The virtual address for section '{0}' is out of sequence.", lastItemVA.Name));
                    }

                    if ((lastItemVA.VirtualAddress + (uint)lastItemVA.VirtualSize) > section.VirtualAddress)
                    {
                        throw new Exception(string.Format("The virtual address for section '{0}' overlap next section '{1}'.", lastItemVA.Name, section.Name));
                    }

                    if (lastItemRAW.PointerToRawData != 0)
                    {
                        if (section.PointerToRawData != 0)
                        {
                            if (lastItemRAW.PointerToRawData > section.PointerToRawData)
                            {
                                throw new Exception(string.Format("The raw data for section '{0}' is out of sequence.", lastItemRAW.Name));
                            }

                            if ((lastItemRAW.PointerToRawData + (uint)lastItemRAW.SizeOfRawData) > section.PointerToRawData)
                            {
                                throw new Exception(string.Format("The raw data for section '{0}' overlap next section '{1}'.", lastItemVA.Name, section.Name));
                            }

                            lastItemRAW = section;
                        }
                    }
                    else
                    {
                        lastItemRAW = section;
                    }

                    lastItemVA = section;
                }
            }
        }

        /// <summary>
        /// Returns the header with the highest PointerToRawData, the later one on a tie, or null
        /// for an empty array.
        /// </summary>
        SectionHeader FindLastSection(SectionHeader[] sectionsHeaders) 
        {
            SectionHeader retval = null;
            foreach(var section in sectionsHeaders)
            {
                if (retval == null)
                {
                    retval = section;
                    continue;
                }

                if (section.PointerToRawData >= retval.PointerToRawData)
                {
                    retval = section;
                }
            }

            return retval;
        }

        /// <summary>
        /// Uses the unaligned VirtualSize as the extent and returns the first match in VA order, or
        /// null.
        /// </summary>
        SectionData RvaToSection(int rva)
        {
            foreach (var section in this.sectionsList)
            {
                if (rva >= section.SectionHeader.VirtualAddress && rva < (section.SectionHeader.VirtualAddress + section.SectionHeader.VirtualSize))
                {
                    return section;
                }
            }

            return null;
        }

        /// <summary>
        /// Maps through the raw size: a section at VA 0x1000 with raw data at 0x400 and
        /// SizeOfRawData 0x600 turns RVA 0x1234 into 0x634. An RVA outside every section's raw
        /// extent throws.
        /// </summary>
        public int RvaToOffset(int rva)
        {
            foreach (var section in this.sectionsList)
            {
                if (section.SectionHeader.VirtualAddress <= rva &&
                    (section.SectionHeader.VirtualAddress + section.SectionHeader.SizeOfRawData) > rva)
                {
                    return section.SectionHeader.PointerToRawData + (rva - section.SectionHeader.VirtualAddress);
                }
            }
            throw new Exception(string.Format("Invalid RVA address {0}.", rva));
        }

        /// <summary>
        /// This is the inverse of RvaToOffset, so in that example offset 0x634 maps back to 0x1234;
        /// offsets outside every section's raw data throw.
        /// </summary>
        public int OffsetToRva(int offset)
        {
            foreach (var section in this.sectionsList)
            {
                if (section.SectionHeader.PointerToRawData <= offset && (section.SectionHeader.PointerToRawData + section.SectionHeader.SizeOfRawData) > offset)
                {
                    return section.SectionHeader.VirtualAddress + (offset - section.SectionHeader.PointerToRawData);
                }
            }
            throw new Exception(string.Format("Invalid offset {0}.", offset));
        }

        public void SaveToFile(string fileName)
        {
            // File.Create replaces any existing file of that name.
            using (var outputStream = File.Create(fileName))
            {
                this.SaveToStream(outputStream);
            }
        }

        public void SaveToStream(Stream stream)
        {
            // The headers must be re-encoded before writing so their sizes and offsets match the
            // current blocks. The BinaryWriter is not disposed, so the caller's stream stays open.
            this.Encode();
            this.WriteToBinary(new BinaryWriter(stream));
        }

        void WriteToBinary(BinaryWriter writer)
        {
            this.dosHeader.Save(writer);

            this.dosStub.Save(writer);

            this.ntHeader.Save(writer);

            foreach(var section in this.sectionsList)
            {
                section.SectionHeader.Save(writer);
            }

            this.commentBlock.Save(writer);

            // Zero-fills from the end of the comment up to SizeOfHeaders, where the first
            // section's raw data begins; for example, ending at 0x3F0 with SizeOfHeaders 0x400
            // writes 16 zero bytes, and nothing is written if the headers already reach that
            // point.
            while (writer.BaseStream.Position < this.NtHeader.PEHeader.SizeOfHeaders)
            {
                writer.Write((byte)0);
            }

            foreach (var section in this.sectionsList)
            {
                section.Save(writer);
            }

            this.fileEndBlock.Save(writer);
        }

        private void Encode()
        {
            // The DOS header is encoded first because the NT header's encoding reads the
            // COFFOffset it produces.
            this.dosHeader.Encode((int)this.dosStub.Data.Length);
            this.ntHeader.Encode(this.dosHeader.COFFOffset, this.sectionsList, this.commentBlock);

            // The trailing block, with the security directory that points into it, follows the
            // sections' raw data as WriteToBinary lays it out.
            int rawEnd = this.ntHeader.PEHeader.SizeOfHeaders;
            foreach (var section in this.sectionsList)
            {
                rawEnd += section.RawDataLength;
            }
            this.fileEndBlock.Encode(rawEnd);
        }

        void RecalculateCommentSize(int delta)
        {
            // delta counts the section header being added (+1) or removed (-1) in the section
            // table size.
            int headerStart = this.dosHeader.COFFOffset + Marshal.SizeOf(typeof(uint)) + Marshal.SizeOf(typeof(IMAGE_FILE_HEADER)) + this.ntHeader.COFFHeader.SizeOfOptionalHeader + (this.sectionsList.Count + delta) * Marshal.SizeOf(typeof(IMAGE_SECTION_HEADER));
            int newTotalDataSize = 0;
            int fileAlignment = this.ntHeader.PEHeader.FileAlignment;

            // This loop attempt to align the data size, which underlaying stream cannot shrink more that the remainDataSize param is saying.
            while(true)
            {
                var headerEnd = headerStart + newTotalDataSize;
                // Rounds up to FileAlignment: a header end of 0x218 with alignment 0x200 gives
                // 0x400, so the comment is asked to take 0x1E8 bytes.
                var alignedHeaderEnd = (headerEnd + fileAlignment - 1) / fileAlignment * fileAlignment;
                var headerRemain = alignedHeaderEnd - headerStart;
                this.commentBlock.TryShrink(headerRemain);

                // If the second attempt (if any) don't get anything, end this attempt.
                if (this.commentBlock.Data.Length == headerRemain)
                {
                    break;
                }

                // If the block did not come out at the target length, its actual length becomes
                // the next data size and the aligned target is recomputed.
                newTotalDataSize = (int)this.commentBlock.Data.Length;
            }

            // The comment block is then re-encoded to start right after the section table.
            this.commentBlock.Encode(headerStart);
            this.UserModified();
        }

        void UserModified()
        {
            this.userModified = true;
        }

        internal void OnAddSection(SectionData section)
        {
            this.RecalculateCommentSize(1);
        }

        internal void OnRemoveSection(SectionData section)
        {
            this.RecalculateCommentSize(-1);
        }

        public override string ToString()
        {
            return this.fileName;
        }

        /// <summary>
        /// Becomes true after a comment resize or a section add or remove, and is never reset here.
        /// </summary>
        public bool IsUserModified
        {
            get
            {
                return this.userModified;
            }
        }
    }
}
