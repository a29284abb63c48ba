using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// Base of a mini-game scored in stars: the game opens questions and records answers, and a
    /// question earns its star when its first answer was right. die() ends the game and hands the
    /// star count to the host through GameEnded.
    /// </summary>
    public class StarsMainGameScript<T> : MonoBehaviour
    {
        /// <summary>Per question, whether its first answer was right; null while it has none.</summary>
        private readonly List<bool?> firstAnswers = new List<bool?>();

        /// <summary>Raised by die() with the number of stars earned.</summary>
        public event Action<int> GameEnded;

        /// <summary>Opens a new question; later answers belong to it.</summary>
        public void RegisterQuestion()
        {
            firstAnswers.Add(null);
        }

        /// <summary>Records an answer to the open question; only its first answer counts.</summary>
        public void RegisterAnswer(T answer, bool correct)
        {
            if (firstAnswers.Count > 0 && firstAnswers[firstAnswers.Count - 1] == null)
                firstAnswers[firstAnswers.Count - 1] = correct;
        }

        /// <summary>Ends the game: counts and logs the stars, then raises GameEnded.</summary>
        public void die()
        {
            int stars = firstAnswers.Count(first => first == true);
            Debug.Log("Stars: " + stars + " of " + firstAnswers.Count);
            if (GameEnded != null)
                GameEnded(stars);
        }
    }
}
