using System;
using System.Collections.Generic;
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
        private class Question
        {
            public readonly List<T> answers = new List<T>();
            public bool firstAnswerCorrect;
        }

        private readonly List<Question> questions = new List<Question>();

        /// <summary>Raised by die() with the number of stars earned.</summary>
        public event Action<int> GameEnded;

        /// <summary>Opens a new question; later answers belong to it.</summary>
        public void RegisterQuestion()
        {
            questions.Add(new Question());
        }

        /// <summary>Records an answer to the open question.</summary>
        public void RegisterAnswer(T answer, bool correct)
        {
            if (questions.Count == 0)
            {
                Debug.LogError("RegisterAnswer called before RegisterQuestion; answer ignored.");
                return;
            }

            Question question = questions[questions.Count - 1];
            if (question.answers.Count == 0)
                question.firstAnswerCorrect = correct;
            question.answers.Add(answer);
        }

        /// <summary>Ends the game: counts and logs the stars, then raises GameEnded.</summary>
        public void die()
        {
            int stars = 0;
            foreach (Question question in questions)
            {
                if (question.answers.Count > 0 && question.firstAnswerCorrect)
                    stars++;
            }

            Debug.Log("Stars: " + stars + " of " + questions.Count);

            Action<int> handler = GameEnded;
            if (handler != null)
                handler(stars);
        }
    }
}
