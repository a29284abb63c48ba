/*
 * Makes an invisible clickable rectangle over a page. InitArea places it and builds a transparent
 * sprite with a matching collider, and Start hooks it to the mouse event system. A click raises
 * OnAreaClick with the metadata; hovering raises OnAreaOver and shows a grey overlay, and leaving
 * raises OnAreaExit and hides it. InitArea must run before any hover, since ShowOverlay uses the
 * renderer it creates.
 */
using System;
using UnityEngine;
using EduUtils.Events;

/// <summary>
/// Used in conjunction with DrawButtonArea, on the edit mode.
/// </summary>
public class ClickablePageArea : MonoBehaviour
{
    [SerializeField, ReadOnly]
    private string _metadata;
    public string Metadata
    {
        get => _metadata;
        private set => _metadata = value;
    }

    public event Action<string> OnAreaClick;
    public event Action<string> OnAreaOver;
    public event Action OnAreaExit;
    
    // used on play mode
    
    private SpriteRenderer _areaRenderer;
    private Vector4 _overlayColorVector = new Vector4(0.25f, 0.25f, 0.25f, 0.25f);
    public bool CaptureEvents = true;
    
    public void Start()
    {
        var mouseEventSystem = gameObject.AddComponent<MouseEventSystem>();
        mouseEventSystem.MouseEvent += OnBookAreaClick;
        
        // Sets a flag on the shared processor instance, turning on move capture so OVER and EXIT
        // events arrive.
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
    }
    
    public void InitArea(Rect rect, string metadata)
    {
        this.Metadata = metadata;
        
        transform.position = rect.center;

        // Sprite.Create defaults to 100 pixels per unit, so a 2 by 1 rect takes 200 by 100 texture
        // pixels and comes out 2 by 1 world units.
        var sprite = Sprite.Create(Resources.Load<Texture2D>("Draw/rect"),
            new Rect(0, 0, rect.width * 100, rect.height * 100), new Vector2(0.5f, 0.5f));
        _areaRenderer = gameObject.AddComponent<SpriteRenderer>();
        _areaRenderer.sprite = sprite;
        _areaRenderer.sortingLayerName = "layer5";
        _areaRenderer.color = Vector4.zero;

        var collider = gameObject.AddComponent<BoxCollider2D>();
        var renderBounds = _areaRenderer.bounds.size;
        collider.size = new Vector2(renderBounds.x, renderBounds.y);
    }

    private void OnBookAreaClick(GameObject target, MouseEventType type)
    {
        // With CaptureEvents false no events are raised and the overlay stays as it is.
        if (type == MouseEventType.CLICK && CaptureEvents)
        {
            OnAreaClick?.Invoke(Metadata);
        }

        if (type == MouseEventType.OVER && CaptureEvents)
        {
            OnAreaOver?.Invoke(Metadata);
            
            ShowOverlay(true);
        }
        else if (type == MouseEventType.EXIT && CaptureEvents)
        {
            OnAreaExit?.Invoke();
            
            ShowOverlay(false);
        }
    }
    
    public void ShowOverlay(bool show)
    {
        _areaRenderer.color = (show) ? _overlayColorVector : Vector4.zero;
    }
}
