using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;


public class ContentButton : MonoBehaviour
{
    /// <summary>
    /// Only holds an index; nothing in this class reads or changes it.
    /// </summary>
    public int chapterPageIndex;
}
