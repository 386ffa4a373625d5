/*
 * Holds a fixed table of 48 flag commands written in Chinese. Each command pairs its text with the
 * flag states it asks for and a TextTempo array that splits the text into character groups.
 * RightFlagStateEnum stores each state as its own bit, so one red state and one white state
 * combine into a single value. GetData and Count read the shared static table.
 */
using System.Collections.Generic;
namespace BlackWhiteFlag
{
    /// <summary>
    /// Each member other than None is a separate power of two, so states combine with bitwise OR
    /// and are tested with AND. For example, RedUp | WhiteDown is 8 | 1 = 9, and 9 &amp; RedUp is
    /// nonzero.
    /// </summary>
    public enum RightFlagStateEnum
    {
        /// <summary>
        /// Zero holds no bits, the value a field of this type has before anything is assigned.
        /// </summary>
        None = 0,
        WhiteDown = 1,
        WhiteUp = 2,
        RedDown = 4,
        RedUp = 8
    }
    /// <summary>
    /// Entries are built only inside the static table and are handed out as shared references.
    /// </summary>
    public class OptionData
    {
        public string Text;
        /// <summary>
        /// Rows 0–7 set a single bit. Every later row sets exactly one red bit and one white bit,
        /// combined with |.
        /// </summary>
        public RightFlagStateEnum RightAnswer;
        /// <summary>
        /// Each element counts how many consecutive characters of Text form one group, and the
        /// elements of every row add up to Text's length. For example, 紅不上 with {1,2} splits into 紅
        /// and 不上, and 紅白都不上 with {1,1,3} splits into 紅, 白 and 都不上.
        /// </summary>
        public int[] TextTempo;
        /// <summary>
        /// Text pairs 紅 (red) or 白 (white) with 上 (up) or 下 (down). A 不 placed before a direction
        /// reverses it, so 紅不上 expects RedDown. 都 applies one direction to both colours, so 紅白都下
        /// expects RedDown | WhiteDown. Index 0–3 hold plain single-colour commands and 4–7 hold
        /// reversed single-colour commands. 8–27 name red first, and 28–47 repeat the same answers
        /// with white named first. Because every section starts at a multiple of four, a contiguous
        /// index range can cover whole sections.
        /// </summary>
        private static List<OptionData> Options = new List<OptionData>()
        {
            // 一拍時間設定，以標準方式撥放
            new OptionData(){ Text ="紅上",RightAnswer = RightFlagStateEnum.RedUp,TextTempo = new int[]{1,1}},
            new OptionData(){ Text ="紅下",RightAnswer = RightFlagStateEnum.RedDown,TextTempo = new int[]{1,1}},
            new OptionData(){ Text ="白上",RightAnswer = RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,1}},
            new OptionData(){ Text ="白下",RightAnswer = RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,1}},
            // 不正常撥放
            new OptionData(){ Text ="紅不上",RightAnswer = RightFlagStateEnum.RedDown,TextTempo = new int[]{1,2}},
            new OptionData(){ Text ="紅不下",RightAnswer = RightFlagStateEnum.RedUp,TextTempo = new int[]{1,2}},
            new OptionData(){ Text ="白不上",RightAnswer = RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,2}},
            new OptionData(){ Text ="白不下",RightAnswer = RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,2}},
            // 兩邊一起動作
            new OptionData(){ Text ="紅上白上",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,1,1,1}},
            new OptionData(){ Text ="紅上白下",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,1,1,1}},
            new OptionData(){ Text ="紅下白上",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,1,1,1}},
            new OptionData(){ Text ="紅下白下",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,1,1,1}},
            // 兩邊一起動作 2拍
            new OptionData(){ Text ="紅白都上",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteUp ,TextTempo = new int[]{1,1,2}},
            new OptionData(){ Text ="紅白都下",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,1,2}},
            // 兩邊都不上 3拍
            new OptionData(){ Text ="紅白都不上",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,1,3}},
            new OptionData(){ Text ="紅白都不下",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,1,3}},
            // 兩邊不一起動作
            new OptionData(){ Text ="紅不下白下",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,2,1,1}},
            new OptionData(){ Text ="紅不上白下",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,2,1,1}},
            new OptionData(){ Text ="紅不下白上",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,2,1,1}},
            new OptionData(){ Text ="紅不上白上",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,2,1,1}},

            new OptionData(){ Text ="紅下白不下",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,1,1,2}},
            new OptionData(){ Text ="紅上白不下",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,1,1,2}},
            new OptionData(){ Text ="紅下白不上",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,1,1,2}},
            new OptionData(){ Text ="紅上白不上",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,1,1,2}},
            // 兩邊不一起動作  兩邊都不動
            new OptionData(){ Text ="紅不上白不上",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,2,1,2}},
            new OptionData(){ Text ="紅不下白不上",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,2,1,2}},
            new OptionData(){ Text ="紅不上白不下",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,2,1,2}},
            new OptionData(){ Text ="紅不下白不下",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,2,1,2}},

            // 兩邊一起動作
            new OptionData(){ Text ="白上紅上",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,1,1,1}},
            new OptionData(){ Text ="白下紅上",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,1,1,1}},
            new OptionData(){ Text ="白上紅下",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,1,1,1}},
            new OptionData(){ Text ="白下紅下",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,1,1,1}},
            // 兩邊一起動作 2拍
            new OptionData(){ Text ="白紅都上",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteUp ,TextTempo = new int[]{1,1,2}},
            new OptionData(){ Text ="白紅都下",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,1,2}},
            // 兩邊都不上 3拍
            new OptionData(){ Text ="白紅都不上",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,1,3}},
            new OptionData(){ Text ="白紅都不下",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,1,3}},
            // 兩邊不一起動作
            new OptionData(){ Text ="白下紅不下",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,1,1,2}},
            new OptionData(){ Text ="白下紅不上",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,1,1,2}},
            new OptionData(){ Text ="白上紅不下",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,1,1,2}},
            new OptionData(){ Text ="白上紅不上",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,1,1,2}},

            new OptionData(){ Text ="白不下紅下",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,2,1,1}},
            new OptionData(){ Text ="白不下紅上",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,2,1,1}},
            new OptionData(){ Text ="白不上紅下",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,2,1,1}},
            new OptionData(){ Text ="白不上紅上",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,2,1,1}},
            // 兩邊不一起動作  兩邊都不動
            new OptionData(){ Text ="白不上紅不上",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,2,1,2}},
            new OptionData(){ Text ="白不上紅不下",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteDown,TextTempo = new int[]{1,2,1,2}},
            new OptionData(){ Text ="白不下紅不上",RightAnswer = RightFlagStateEnum.RedDown | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,2,1,2}},
            new OptionData(){ Text ="白不下紅不下",RightAnswer = RightFlagStateEnum.RedUp | RightFlagStateEnum.WhiteUp,TextTempo = new int[]{1,2,1,2}}
        };
        /// <summary>
        /// Unlike LevelData.GetData this does no clamping, so any index outside 0–47 makes the list
        /// indexer throw ArgumentOutOfRangeException. The returned entry, including its TextTempo
        /// array, is shared, so changes to it affect every later caller.
        /// </summary>
        public static OptionData GetData(int index)
        {
            return Options[index];
        }
        /// <summary>
        /// Returns 48 for the table as written, one more than the highest valid GetData index.
        /// </summary>
        public static int Count
        {
            get
            {
                return Options.Count;
            }
        }
    }
}
