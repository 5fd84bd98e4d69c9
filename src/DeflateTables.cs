/*
 * Holds the DEFLATE tables and Huffman helpers. The static constructor runs once and fills the
 * length and distance base and extra-bit tables, the fixed literal and distance codes, and their
 * decode trees. Symbol frequencies go through ComputeCodeLengths, a length-limited package-merge,
 * to get code lengths. CodesFromLengths turns those lengths into canonical codes, and BuildTree
 * turns any such code array into a bit-by-bit decode tree. EncodeLength and EncodeDistance map
 * match values to a symbol plus extra bits, and EncodeCodeLengths run-length packs a code-length
 * list.
 */
using System;

internal sealed class DeflateTables
{
    /// <summary>
    /// Indexed by literal/length symbol 0–287 and filled in the static constructor; FixedCodeCost
    /// reads its lengths.
    /// </summary>
    internal static HuffmanCode[] FixedLiteralCodes;
    internal static HuffmanCode[] FixedDistanceCodes;
    /// <summary>
    /// Decode trees built from the two fixed code arrays once both are filled.
    /// </summary>
    internal static HuffmanTrees FixedTrees;
    /// <summary>
    /// Order in which the code-length code's own lengths are listed; index 3 keeps its default 0,
    /// which is symbol 0's place in that order.
    /// </summary>
    internal static readonly int[] CodeLengthOrder;
    /// <summary>
    /// Smallest match length for each length symbol, indexed by symbol minus 257; ascending, so
    /// EncodeLength can binary search it.
    /// </summary>
    internal static readonly int[] LengthBase;
    internal static readonly int[] LengthExtraBits;
    /// <summary>
    /// Smallest distance for each distance symbol, indexed by the symbol itself; ascending for
    /// EncodeDistance's binary search.
    /// </summary>
    internal static readonly int[] DistanceBase;
    internal static readonly int[] DistanceExtraBits;

    static DeflateTables()
    {
        CodeLengthOrder = new int[19];
        CodeLengthOrder[0] = 16;
        CodeLengthOrder[1] = 17;
        CodeLengthOrder[2] = 18;
        CodeLengthOrder[4] = 8;
        CodeLengthOrder[5] = 7;
        CodeLengthOrder[6] = 9;
        CodeLengthOrder[7] = 6;
        CodeLengthOrder[8] = 10;
        CodeLengthOrder[9] = 5;
        CodeLengthOrder[10] = 11;
        CodeLengthOrder[11] = 4;
        CodeLengthOrder[12] = 12;
        CodeLengthOrder[13] = 3;
        CodeLengthOrder[14] = 13;
        CodeLengthOrder[15] = 2;
        CodeLengthOrder[16] = 14;
        CodeLengthOrder[17] = 1;
        CodeLengthOrder[18] = 15;
        LengthBase = new int[29];
        LengthBase[0] = 3;
        LengthBase[1] = 4;
        LengthBase[2] = 5;
        LengthBase[3] = 6;
        LengthBase[4] = 7;
        LengthBase[5] = 8;
        LengthBase[6] = 9;
        LengthBase[7] = 10;
        LengthBase[8] = 11;
        LengthBase[9] = 13;
        LengthBase[10] = 15;
        LengthBase[11] = 17;
        LengthBase[12] = 19;
        LengthBase[13] = 23;
        LengthBase[14] = 27;
        LengthBase[15] = 31;
        LengthBase[16] = 35;
        LengthBase[17] = 43;
        LengthBase[18] = 51;
        LengthBase[19] = 59;
        LengthBase[20] = 67;
        LengthBase[21] = 83;
        LengthBase[22] = 99;
        LengthBase[23] = 115;
        LengthBase[24] = 131;
        LengthBase[25] = 163;
        LengthBase[26] = 195;
        LengthBase[27] = 227;
        LengthBase[28] = 258;
        LengthExtraBits = new int[29];
        // Indexes 0–7 and 28 keep 0 extra bits; from index 8 the count rises by one every four
        // symbols: 1 for 8–11, up to 5 for 24–27.
        int lengthExtra = 0;
        for (int index = 8; index < 28; index++)
        {
            if (index % 4 == 0)
            {
                lengthExtra++;
            }
            LengthExtraBits[index] = lengthExtra;
        }
        DistanceBase = new int[30];
        DistanceBase[0] = 1;
        DistanceBase[1] = 2;
        DistanceBase[2] = 3;
        DistanceBase[3] = 4;
        DistanceBase[4] = 5;
        DistanceBase[5] = 7;
        DistanceBase[6] = 9;
        DistanceBase[7] = 13;
        DistanceBase[8] = 17;
        DistanceBase[9] = 25;
        DistanceBase[10] = 33;
        DistanceBase[11] = 49;
        DistanceBase[12] = 65;
        DistanceBase[13] = 97;
        DistanceBase[14] = 129;
        DistanceBase[15] = 193;
        DistanceBase[16] = 257;
        DistanceBase[17] = 385;
        DistanceBase[18] = 513;
        DistanceBase[19] = 769;
        DistanceBase[20] = 1025;
        DistanceBase[21] = 1537;
        DistanceBase[22] = 2049;
        DistanceBase[23] = 3073;
        DistanceBase[24] = 4097;
        DistanceBase[25] = 6145;
        DistanceBase[26] = 8193;
        DistanceBase[27] = 12289;
        DistanceBase[28] = 16385;
        DistanceBase[29] = 24577;
        int distanceIndex;
        DistanceExtraBits = new int[30];
        // Indexes 0–3 keep 0; from 4 the count rises at each even index, so 4–5 get 1, 6–7 get 2,
        // up to 13 for 28–29.
        int distanceExtra = 0;
        for (distanceIndex = 4; distanceIndex < 30; ++distanceIndex)
        {
            distanceExtra += distanceIndex % 2 == 0 ? 1 : 0;
            DistanceExtraBits[distanceIndex] = distanceExtra;
        }
        FixedLiteralCodes = new HuffmanCode[288];
        int literal;
        // Bits holds the code value read most significant bit first; symbols 0–143 get 8-bit codes
        // counting up from 48.
        for (literal = 0; literal <= 143; ++literal)
        {
            FixedLiteralCodes[literal].Bits = 48 + literal;
            FixedLiteralCodes[literal].Length = 8;
        }
        // Symbols 144–255 get 9-bit codes counting up from 400.
        for (literal = 144; literal <= 255; ++literal)
        {
            FixedLiteralCodes[literal].Bits = 400 + literal - 144;
            FixedLiteralCodes[literal].Length = 9;
        }
        // Symbols 256–279 get 7-bit codes counting up from 0.
        for (literal = 256; literal <= 279; ++literal)
        {
            FixedLiteralCodes[literal].Bits = literal - 256;
            FixedLiteralCodes[literal].Length = 7;
        }
        // Symbols 280–287 get 8-bit codes counting up from 192, just past the 48–191 range used
        // above.
        for (literal = 280; literal <= 287; ++literal)
        {
            FixedLiteralCodes[literal].Bits = 192 + literal - 280;
            FixedLiteralCodes[literal].Length = 8;
        }
        FixedDistanceCodes = new HuffmanCode[32];
        int distance;
        // All 32 distance codes are 5 bits long, with a value equal to the symbol.
        for (distance = 0; distance <= 31; ++distance)
        {
            FixedDistanceCodes[distance].Bits = distance;
            FixedDistanceCodes[distance].Length = 5;
        }
        // Must come after both arrays are filled, since BuildTree reads their lengths and bits.
        FixedTrees = BuildTrees(FixedLiteralCodes, FixedDistanceCodes);
    }

    /// <summary>
    /// Total code bits for the given frequencies, not counting extra bits; lengths must have at
    /// least as many entries as frequencies. Example: frequencies {3,1} and lengths {1,2} give 5.
    /// </summary>
    internal static int WeightedSum(int[] frequencies, int[] lengths)
    {
        int total = 0;
        for (int index = 0; index < frequencies.Length; index++)
        {
            total += frequencies[index] * lengths[index];
        }
        return total;
    }

    /// <summary>
    /// Same sum, but against the fixed codes: literalFrequencies may have at most 288 entries and
    /// distanceFrequencies at most 32, or the lookup goes out of range.
    /// </summary>
    internal static int FixedCodeCost(int[] literalFrequencies, int[] distanceFrequencies)
    {
        int total = 0;
        for (int index = 0; index < literalFrequencies.Length; index++)
        {
            total += literalFrequencies[index] * FixedLiteralCodes[index].Length;
        }
        int distanceIndex;
        for (distanceIndex = 0; distanceIndex < distanceFrequencies.Length; distanceIndex++)
        {
            total += distanceFrequencies[distanceIndex] * FixedDistanceCodes[distanceIndex].Length;
        }
        return total;
    }

    /// <summary>
    /// Symbols with length 0 keep Bits 0, and BuildTree leaves them out.
    /// </summary>
    internal static HuffmanCode[] CodesFromLengths(int[] lengths)
    {
        int index;
        HuffmanCode[] codes = new HuffmanCode[lengths.Length];
        for (index = 0; index < lengths.Length; index++)
        {
            codes[index].Length = lengths[index];
        }
        AssignCanonicalCodes(codes);
        return codes;
    }

    /// <summary>
    /// Gives canonical codes in place from the lengths already stored; an empty array fails at
    /// codes[0].
    /// </summary>
    internal static void AssignCanonicalCodes(HuffmanCode[] codes)
    {
        int maxLength = codes[0].Length;
        int index;
        for (index = 1; index < codes.Length; index++)
        {
            if (maxLength < codes[index].Length)
            {
                maxLength = codes[index].Length;
            }
        }
        int[] lengthCounts = new int[maxLength + 1];
        for (int countIndex = 0; countIndex < codes.Length; countIndex++)
        {
            lengthCounts[codes[countIndex].Length]++;
        }
        int[] nextCode = new int[maxLength + 1];
        int code = 0;
        // Unused symbols are counted in slot 0; clearing it keeps them from pushing up the first
        // code of length 1.
        lengthCounts[0] = 0;
        int bits;
        for (bits = 1; bits <= maxLength; bits++)
        {
            // Each length's first code is the previous length's first code plus that length's
            // count, shifted left one bit. For lengths {2,1,3,3}, the counts 1,1,2 give first
            // codes 0, 2 and 6 for lengths 1, 2 and 3.
            code = (code + lengthCounts[bits - 1]) << 1;
            nextCode[bits] = code;
        }
        // Symbols of one length take consecutive values in symbol order, so the example gets 10,
        // 0, 110 and 111.
        for (int symbol = 0; symbol < codes.Length; symbol++)
        {
            int length = codes[symbol].Length;
            if (length != 0)
            {
                codes[symbol].Bits = nextCode[length];
                nextCode[length]++;
            }
        }
    }

    internal static HuffmanTrees BuildTrees(HuffmanCode[] literalCodes, HuffmanCode[] distanceCodes)
    {
        return new HuffmanTrees
        {
            Literals = BuildTree(literalCodes),
            Distances = BuildTree(distanceCodes)
        };
    }

    /// <summary>
    /// Only symbols with a nonzero length enter the tree, each keeping its symbol number; if there
    /// are none, the root is an inner node with no branches.
    /// </summary>
    internal static HuffmanNode BuildTree(HuffmanCode[] codes)
    {
        NodeEntry[] entries = new NodeEntry[codes.Length];
        int count = 0;
        for (int symbol = 0; symbol < codes.Length; symbol++)
        {
            if (codes[symbol].Length > 0)
            {
                NodeEntry entry = default(NodeEntry);
                entry.Code = codes[symbol];
                entry.Symbol = (ushort)symbol;
                entries[count++] = entry;
            }
        }
        return BuildNode(entries, count, 0, 0);
    }

    /// <summary>
    /// Splits the entries by their next bit at each depth, so recursion goes as deep as the longest
    /// code.
    /// </summary>
    private static HuffmanNode BuildNode(NodeEntry[] entries, int count, int prefix, int depth)
    {
        NodeEntry[] zeroBranch = new NodeEntry[count];
        NodeEntry[] oneBranch = new NodeEntry[count];
        HuffmanNode node = new HuffmanNode();
        node.IsLeaf = false;
        int zeroCount = 0;
        int oneCount = 0;
        for (int index = 0; index < count; index++)
        {
            // Otherwise bit Length-depth-1 of Bits, the bit just after the depth bits already
            // matched, picks the branch. For example, the 7-bit code 0000011 at depth 5 tests bit
            // 1, which is 1.
            NodeEntry entry = entries[index];
            // An entry whose whole code equals the path so far ends here; in a prefix-free code no
            // other entry shares this path.
            if (entry.Code.Length == depth && entry.Code.Bits == prefix)
            {
                node.IsLeaf = true;
                node.Symbol = entry.Symbol;
            }
            else if (((entry.Code.Bits >> entry.Code.Length - depth - 1) & 1) != 0)
            {
                oneBranch[oneCount++] = entry;
            }
            else
            {
                zeroBranch[zeroCount++] = entry;
            }
        }
        // A leaf returns without children, dropping whatever this pass put into the branch arrays.
        if (node.IsLeaf)
        {
            return node;
        }
        // A child is built only where some code continues, so Zero or One stays null on bit paths
        // no code uses; the prefix grows by the chosen bit.
        if (zeroCount > 0)
        {
            node.Zero = BuildNode(zeroBranch, zeroCount, prefix << 1, depth + 1);
        }
        if (oneCount > 0)
        {
            node.One = BuildNode(oneBranch, oneCount, prefix << 1 | 1, depth + 1);
        }
        return node;
    }

    /// <summary>
    /// Symbol must be 257–285. For example, 269 gives base 19 and 2 extra bits, which covers
    /// lengths 19–22.
    /// </summary>
    internal static void GetLengthCode(int symbol, out int baseLength, out int extraBits)
    {
        baseLength = LengthBase[symbol - 257];
        extraBits = LengthExtraBits[symbol - 257];
    }

    /// <summary>
    /// Length must be 3–258. Trace: 20 is not found; the insertion point is 13, so index 12 gives
    /// symbol 269, extra value 1 and 2 extra bits. 258 is an exact hit at index 28 and gives symbol
    /// 285 with no extra bits.
    /// </summary>
    internal static void EncodeLength(int length, out int symbol, out int extraValue, out int extraBits)
    {
        int index = Array.BinarySearch<int>(LengthBase, length);
        // A miss returns the complement of the insertion point; one less is the last base not
        // above the value.
        if (index < 0)
        {
            index = ~index - 1;
        }
        symbol = index + 257;
        extraValue = length - LengthBase[index];
        extraBits = LengthExtraBits[index];
    }

    /// <summary>
    /// Distance must be 1–32768, the top symbol 29 covering 24577 plus 13 bits. For example, 100
    /// falls between 97 and 129, giving symbol 13, extra value 3 and 5 extra bits.
    /// </summary>
    internal static void EncodeDistance(int distance, out int symbol, out int extraValue, out int extraBits)
    {
        int index = Array.BinarySearch<int>(DistanceBase, distance);
        if (index < 0)
        {
            index = ~index - 1;
        }
        symbol = index;
        extraValue = distance - DistanceBase[index];
        extraBits = DistanceExtraBits[index];
    }

    /// <summary>
    /// Lengths come back indexed like frequencies, and symbols with zero frequency get 0.
    /// </summary>
    internal static int[] ComputeCodeLengths(int[] frequencies, int maxBits)
    {
        return LengthLimitedCoder.Compute(frequencies, maxBits);
    }

    internal static int[] ComputeCodeLengths(int[] frequencies)
    {
        return LengthLimitedCoder.Compute(frequencies, 15);
    }

    /// <summary>
    /// Symbol 16 repeats the previous length 3–6 times, 17 writes 3–10 zeros and 18 writes 11–138
    /// zeros; the extra bits hold the count minus that base.
    /// </summary>
    internal static int CodeLengthExtraBits(int symbol)
    {
        switch (symbol)
        {
            case 16:
                return 2;
            case 17:
                return 3;
            case 18:
                return 7;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Output is a flat list in which a 16, 17 or 18 is followed by its extra value rather than
    /// another symbol. For example, {5,5,5,5,5,0,0,0,0} gives {5,16,1,17,1}.
    /// </summary>
    internal static int[] EncodeCodeLengths(int[] lengths, int offset, int count)
    {
        IntList output = new IntList();
        int index = 0;
        while (index < count)
        {
            if (lengths[offset + index] == 0)
            {
                // A zero run is capped at 138, the most an 18 can carry.
                int run = 0;
                do
                {
                    run++;
                }
                while (index + run < count && run < 138 && lengths[offset + index + run] == 0);
                // Runs of one or two zeros are written as plain 0 entries, since 17 covers only
                // runs of three or more.
                if (run < 3)
                {
                    if (run >= 1)
                    {
                        output.Add(0);
                    }
                    if (run >= 2)
                    {
                        output.Add(0);
                    }
                }
                else if (run < 11)
                {
                    output.Add(17);
                    output.Add(run - 3);
                }
                else
                {
                    output.Add(18);
                    output.Add(run - 11);
                }
                index += run;
            }
            else
            {
                // The value is written once, then up to 6 following copies are counted. Fewer than
                // 3 copies are not consumed and get written on later passes.
                int current = lengths[offset + index++];
                output.Add(current);
                int repeat = 0;
                while (index + repeat < count && repeat < 6 && lengths[offset + index + repeat] == current)
                {
                    repeat++;
                }
                if (repeat >= 3)
                {
                    output.Add(16);
                    output.Add(repeat - 3);
                    index += repeat;
                }
            }
        }
        return output.ToArray();
    }

    private sealed class LengthLimitedCoder
    {
        /// <summary>
        /// Sorts a copy of the frequencies ascending, drops the zero ones and computes lengths for
        /// the rest. A single used symbol gets length 1, since a code needs at least one bit. The
        /// lengths are then mapped back to symbol positions.
        /// </summary>
        internal static int[] Compute(int[] frequencies, int maxBits)
        {
            int[] order = new int[frequencies.Length];
            int[] sorted = new int[frequencies.Length];
            for (int index = 0; index < order.Length; index++)
            {
                order[index] = index;
            }
            Array.Copy(frequencies, sorted, frequencies.Length);
            // Sorting with items moves each symbol index along with its frequency, so order[i] is
            // the symbol of sorted[i].
            Array.Sort<int, int>(sorted, order);
            int firstUsed = 0;
            while (firstUsed < sorted.Length && sorted[firstUsed] == 0)
            {
                firstUsed++;
            }
            int[] used = new int[sorted.Length - firstUsed];
            Array.Copy(sorted, firstUsed, used, 0, used.Length);
            int[] usedLengths;
            if (used.Length == 0)
            {
                usedLengths = new int[0];
            }
            else if (used.Length == 1)
            {
                usedLengths = new int[] { 1 };
            }
            else
            {
                usedLengths = PackageMerge(used, maxBits);
            }
            int[] lengths = new int[frequencies.Length];
            for (int index = 0; index < usedLengths.Length; index++)
            {
                // usedLengths[i] belongs to sorted position i + firstUsed.
                lengths[order[index + firstUsed]] = usedLengths[index];
            }
            return lengths;
        }

        /// <summary>
        /// Needs at least two weights, sorted ascending. levels[0] holds the leaves alone; each
        /// higher level merges pairs packaged from the level below with the leaves again, and the
        /// top level stands for 1-bit codes.
        /// </summary>
        private static int[] PackageMerge(int[] weights, int maxBits)
        {
            int count = weights.Length;
            int[][] levels = new int[maxBits][];
            levels[0] = weights;
            int[] packages = new int[weights.Length / 2];
            for (int index = 0; index < packages.Length; index++)
            {
                packages[index] = weights[index * 2] + weights[index * 2 + 1];
            }
            for (int level = 1; level < maxBits; level++)
            {
                int[] merged = Merge(packages, weights);
                levels[level] = merged;
                packages = new int[merged.Length / 2];
                for (int index = 0; index < packages.Length; index++)
                {
                    packages[index] = merged[index * 2] + merged[index * 2 + 1];
                }
            }
            int[] lengths = new int[count];
            // Each time a leaf is selected in a level, its length grows by one. Trace with
            // {1,1,2,4} and maxBits 3: the top level's first 6 items hold all four leaves and two
            // packages. The next level's first 4 items hold leaves 0–2 and one package, and the
            // last level holds leaves 0 and 1. That gives lengths {3,3,2,1}.
            int selected = count - 1;
            for (int level = maxBits - 1; level >= 0; level--)
            {
                int[] items = levels[level];
                int packagesUsed = 0;
                int symbol = 0;
                for (int index = 0; index < selected * 2; index++)
                {
                    // An item counts as a leaf when it equals the next unselected weight; Merge
                    // puts a weight ahead of an equal package.
                    if (symbol < weights.Length && weights[symbol] == items[index])
                    {
                        lengths[symbol]++;
                        symbol++;
                    }
                    else
                    {
                        packagesUsed++;
                    }
                }
                // The packages taken here were built from the first 2*packagesUsed items of the
                // level below.
                selected = packagesUsed;
            }
            return lengths;
        }

        /// <summary>
        /// Two-way merge of ascending arrays; on equal values it takes from second first.
        /// </summary>
        private static int[] Merge(int[] first, int[] second)
        {
            int[] result = new int[first.Length + second.Length];
            int firstIndex = 0;
            int secondIndex = 0;
            int resultIndex = 0;
            while (firstIndex < first.Length && secondIndex < second.Length)
            {
                if (first[firstIndex] < second[secondIndex])
                {
                    result[resultIndex++] = first[firstIndex++];
                }
                else
                {
                    result[resultIndex++] = second[secondIndex++];
                }
            }
            while (firstIndex < first.Length)
            {
                result[resultIndex++] = first[firstIndex++];
            }
            while (secondIndex < second.Length)
            {
                result[resultIndex++] = second[secondIndex++];
            }
            return result;
        }
    }

    /// <summary>
    /// Keeps each code paired with its symbol while BuildNode partitions the entries.
    /// </summary>
    private struct NodeEntry
    {
        internal HuffmanCode Code;
        internal ushort Symbol;
    }
}

/// <summary>
/// A Huffman code: its bits and its bit length.
/// </summary>
internal struct HuffmanCode
{
    /// <summary>
    /// Read most significant bit first over Length bits, as BuildNode does; Length 0 marks an
    /// unused symbol.
    /// </summary>
    internal int Bits;
    internal int Length;
}

/// <summary>
/// A node of a decode tree: a leaf holds its symbol; an inner node has a 0-branch (Zero) and a
/// 1-branch (One).
/// </summary>
internal sealed class HuffmanNode
{
    /// <summary>
    /// Symbol has meaning only when IsLeaf is set.
    /// </summary>
    internal bool IsLeaf;
    internal int Symbol;
    /// <summary>
    /// Null where no code continues along that bit.
    /// </summary>
    internal HuffmanNode Zero;
    internal HuffmanNode One;
}

/// <summary>
/// The literal/length decode tree and the distance decode tree.
/// </summary>
internal sealed class HuffmanTrees
{
    internal HuffmanNode Literals;
    internal HuffmanNode Distances;
}

/// <summary>
/// A growing list of ints: Add appends, ToArray returns the values as an array.
/// </summary>
internal sealed class IntList
{
    private readonly System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();

    internal void Add(int value)
    {
        values.Add(value);
    }

    internal int[] ToArray()
    {
        return values.ToArray();
    }
}
