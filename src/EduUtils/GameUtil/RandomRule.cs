using System;
using System.Collections.Generic;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// The pool of a Randomizer: the numbers of an inclusive range not drawn yet. A draw takes a
    /// random number out of the pool; an empty pool refills by itself when autoRefill is on.
    /// </summary>
    public class RandomRule
    {
        private readonly int min;
        private readonly int max;
        private readonly bool autoRefill;
        private readonly List<int> pool = new List<int>();
        private bool hasLast;
        private int last;
        private bool justRefilled;

        internal RandomRule(int min, int max, bool autoRefill)
        {
            this.min = min;
            this.max = max;
            this.autoRefill = autoRefill;
            Reset();
        }

        /// <summary>Puts every number of the range back into the pool.</summary>
        public void Reset()
        {
            pool.Clear();
            for (int n = min; n <= max; n++)
                pool.Add(n);
            justRefilled = true;
        }

        /// <summary>True while the pool still holds numbers not drawn.</summary>
        public bool hasNumbersLeft()
        {
            return pool.Count > 0;
        }

        /// <summary>
        /// Takes a random number out of the pool. With avoidRepeat, the first draw after a refill
        /// is never the number drawn just before it (unless it is the only one).
        /// </summary>
        internal int Draw(bool avoidRepeat)
        {
            if (pool.Count == 0)
            {
                if (!autoRefill)
                    throw new InvalidOperationException("Randomizer has no numbers left (check hasNumbersLeft first).");
                Reset();
                if (pool.Count == 0)
                    throw new InvalidOperationException("Randomizer range is empty.");
            }

            int index;
            int excluded = (avoidRepeat && justRefilled && hasLast && pool.Count > 1) ? pool.IndexOf(last) : -1;
            if (excluded >= 0)
            {
                index = UnityEngine.Random.Range(0, pool.Count - 1);
                if (index >= excluded)
                    index++;
            }
            else
            {
                index = UnityEngine.Random.Range(0, pool.Count);
            }

            int value = pool[index];
            pool.RemoveAt(index);
            last = value;
            hasLast = true;
            justRefilled = false;
            return value;
        }
    }
}
