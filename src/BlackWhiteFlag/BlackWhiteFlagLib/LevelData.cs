/*
 * Holds a fixed table of nine difficulty levels. GetData reads a level by index and clamps any
 * index past the end to the final level. Count reports the table size. Every call returns one of
 * the same static instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace BlackWhiteFlag
{
    public class LevelData
    {
        public int NextScore; // 剩下要的分數
        public double TextSpeed;  // 問題發問的剩下時間
        public double AnswerSpeed; // 答案搶答時間
        public int OptionIndexStart;
        public int OptionIndexEnd;
        /// <summary>
        /// Rows run from easiest to hardest: TextSpeed and AnswerSpeed shrink while the
        /// OptionIndexStart–OptionIndexEnd span grows from 0–8 to 8–48. The last row's NextScore is
        /// Int32.MaxValue, the largest int.
        /// </summary>
        private static List<LevelData> Levels = new List<LevelData>()
        {
            new LevelData(){ NextScore = 10,TextSpeed = 0.5 ,AnswerSpeed=1,OptionIndexStart = 0,OptionIndexEnd=8 },
            new LevelData(){ NextScore = 20,TextSpeed = 0.4 ,AnswerSpeed=0.9,OptionIndexStart = 0,OptionIndexEnd=12 },
            new LevelData(){ NextScore = 30,TextSpeed = 0.4 ,AnswerSpeed=0.8,OptionIndexStart = 4,OptionIndexEnd=16 },
            new LevelData(){ NextScore = 45,TextSpeed = 0.35 ,AnswerSpeed=0.8,OptionIndexStart = 4,OptionIndexEnd=24 },
            new LevelData(){ NextScore = 60,TextSpeed = 0.35 ,AnswerSpeed=0.8,OptionIndexStart = 8,OptionIndexEnd=28 },
            new LevelData(){ NextScore = 75,TextSpeed = 0.35 ,AnswerSpeed=0.7,OptionIndexStart = 8,OptionIndexEnd=28 },
            new LevelData(){ NextScore = 90,TextSpeed = 0.3 ,AnswerSpeed=0.7,OptionIndexStart = 8,OptionIndexEnd=48 },
            new LevelData(){ NextScore = 105,TextSpeed = 0.3 ,AnswerSpeed=0.7,OptionIndexStart = 8,OptionIndexEnd=48 },
            new LevelData(){ NextScore = Int32.MaxValue,TextSpeed = 0.3 ,AnswerSpeed=0.6,OptionIndexStart = 8,OptionIndexEnd=48 }
        };
        /// <summary>
        /// Any index at or above Count returns the last row, so GetData(12) with 9 rows reads index
        /// 8. Negative indices are not clamped and make the list indexer throw
        /// ArgumentOutOfRangeException. The shared instance is returned, so editing its fields
        /// changes that level for all later callers.
        /// </summary>
        public static LevelData GetData(int index)
        {
            if (index >= Levels.Count)
            {
                index = Levels.Count - 1;
            }
            return Levels[index];
        }
        public static int Count
        {
            get
            {
                return Levels.Count;
            }
        }
    }
}
