/*
 * Gives a clicked object a quick press animation: OnMouseDown sets its scale to a uniform 0.7, and
 * a coroutine restores the scale read in Start after 0.1 seconds. canClick blocks new presses
 * until the scale is restored, so overlapping clicks can't stack.
 */
using DG.Tweening;
using UnityEngine;

public class ButtonClickAnim : MonoBehaviour
{
    public float resizeTime = 0.2f;
    
    private Transform thisTransform;
    private Vector3 originalScale;
    bool canClick = true;
    
    // Use this for initialization
    void Start()
    {
        thisTransform = transform;
        originalScale = thisTransform.localScale;
    }
    
    void OnMouseDown()
    {
        if (canClick)
        {
            canClick = false;
            thisTransform.DOScale(0.7f, 0.01f).SetEase(Ease.Linear);
            resetSize = ResetSize();
            StartCoroutine(resetSize);
        }
    }
    
    System.Collections.IEnumerator resetSize;

    System.Collections.IEnumerator ResetSize()
    {
        yield return new WaitForSeconds(0.1f);
        thisTransform.DOScale(originalScale, 0.01f).SetEase(Ease.Linear);
        canClick = true;
    }
}
