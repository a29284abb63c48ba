/*
 * Holds a chapter page index on a GameObject; it has no behaviour.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;


public class ContentButton : MonoBehaviour
{
    public int chapterPageIndex;
}
