using System;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Draws random indexes (of an array, or of an inclusive range) without repeating any until
    /// all were drawn. With autoRefill (the default) the pool starts over when empty; without it
    /// the pool runs dry, which randomRule.hasNumbersLeft() reports.
    /// </summary>
    public class Randomizer
    {
        /// <summary>The pool of numbers not drawn yet.</summary>
        public RandomRule randomRule { get; private set; }

        /// <summary>Over the indexes of items, refilling by itself.</summary>
        public Randomizer(Array items) : this(items, true)
        {
        }

        /// <summary>Over the indexes of items.</summary>
        public Randomizer(Array items, bool autoRefill) : this(0, items.Length - 1, autoRefill)
        {
        }

        /// <summary>Over min..max, both included.</summary>
        public Randomizer(int min, int max, bool autoRefill)
        {
            randomRule = new RandomRule(min, max, autoRefill);
        }

        /// <summary>Draws a number; the first draw after a refill does not repeat the one before.</summary>
        public int getRandom()
        {
            return getRandom(true);
        }

        /// <summary>
        /// Draws a number. With noRepeatAfterRefill false, the first draw after a refill may repeat
        /// the draw before it. Throws InvalidOperationException when a pool without autoRefill is dry.
        /// </summary>
        public int getRandom(bool noRepeatAfterRefill)
        {
            return randomRule.Draw(noRepeatAfterRefill);
        }
    }
}
