/*
 * Raises UGSInitComplete once, with true, on the first Update; the dispatched flag stops repeats,
 * and Start does no work.
 */
using UnityEngine;
using UnityEngine.Events;


public class UGSInit : MonoBehaviour
{
    public event UnityAction<bool> UGSInitComplete;

    bool dispatched = false;

    public async void Start()
    {
    }

    private void Update()
    {
        if (!dispatched)
        {
            dispatched = true;
            UGSInitComplete?.Invoke(true);
        }
    }
}
