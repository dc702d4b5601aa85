// Stand-in for UnityEngine.UI.ScrollRect: real scrolling of the content RectTransform within the viewport (normalized positions, pointer drags with elastic or clamped edges, inertia and elastic return in LateUpdate), onValueChanged raised when the content moves; scrollbars follow.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [SelectionBase]
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content, m_Viewport;
        [SerializeField] bool m_Horizontal = true, m_Vertical = true;
        [SerializeField] MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] float m_Elasticity = 0.1f;
        [SerializeField] bool m_Inertia = true;
        [SerializeField] float m_DecelerationRate = 0.135f;
        [SerializeField] float m_ScrollSensitivity = 1f;
        [SerializeField] Scrollbar m_HorizontalScrollbar, m_VerticalScrollbar;
        /// <summary>
        /// Visibility and spacing are only stored in this stub. Scrollbars are never hidden and the
        /// viewport is never resized. Unity instead hides an AutoHide scrollbar whose content fits,
        /// and with AutoHideAndExpandViewport it also widens the viewport into that scrollbar's
        /// space.
        /// </summary>
        [SerializeField] ScrollbarVisibility m_HorizontalScrollbarVisibility, m_VerticalScrollbarVisibility;
        [SerializeField] float m_HorizontalScrollbarSpacing, m_VerticalScrollbarSpacing;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        Vector2 m_Velocity;
        bool m_Dragging;
        Vector2 dragStartPointer;
        Vector3 dragStartContent;
        Vector2 prevPosition, lastFramePosition;

        protected ScrollRect() { }

        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
        public bool vertical { get => m_Vertical; set => m_Vertical = value; }
        public MovementType movementType { get => m_MovementType; set => m_MovementType = value; }
        public float elasticity { get => m_Elasticity; set => m_Elasticity = value; }
        public bool inertia { get => m_Inertia; set => m_Inertia = value; }
        public float decelerationRate { get => m_DecelerationRate; set => m_DecelerationRate = value; }
        public float scrollSensitivity { get => m_ScrollSensitivity; set => m_ScrollSensitivity = value; }
        public Scrollbar horizontalScrollbar { get => m_HorizontalScrollbar; set { Listen(false); m_HorizontalScrollbar = value; Listen(true); } }
        public Scrollbar verticalScrollbar { get => m_VerticalScrollbar; set { Listen(false); m_VerticalScrollbar = value; Listen(true); } }
        public ScrollbarVisibility horizontalScrollbarVisibility { get => m_HorizontalScrollbarVisibility; set => m_HorizontalScrollbarVisibility = value; }
        public ScrollbarVisibility verticalScrollbarVisibility { get => m_VerticalScrollbarVisibility; set => m_VerticalScrollbarVisibility = value; }
        public float horizontalScrollbarSpacing { get => m_HorizontalScrollbarSpacing; set => m_HorizontalScrollbarSpacing = value; }
        public float verticalScrollbarSpacing { get => m_VerticalScrollbarSpacing; set => m_VerticalScrollbarSpacing = value; }
        public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public Vector2 velocity { get => m_Velocity; set => m_Velocity = value; }
        protected RectTransform viewRect => m_Viewport != null ? m_Viewport : transform as RectTransform;

        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }
        public float horizontalNormalizedPosition { get => GetNormalizedPosition(0); set => SetNormalizedPosition(value, 0); }
        public float verticalNormalizedPosition { get => GetNormalizedPosition(1); set => SetNormalizedPosition(value, 1); }

        public void StopMovement() => m_Velocity = Vector2.zero;

        // The content's extent in the view's local space, grown to at least the view's size around the content's pivot.
        void ContentExtent(out Vector2 min, out Vector2 max)
        {
            var corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            var view = viewRect;
            min = new Vector2(float.MaxValue, float.MaxValue); max = new Vector2(float.MinValue, float.MinValue);
            foreach (var c in corners)
            {
                Vector2 p = view.InverseTransformPoint(c);
                min = Vector2.Min(min, p); max = Vector2.Max(max, p);
            }
            var viewSize = view.rect.size;
            for (int a = 0; a < 2; a++)
            {
                float extra = viewSize[a] - (max[a] - min[a]);
                if (extra <= 0f) continue;
                float pivot = m_Content.pivot[a];
                min[a] -= extra * pivot; max[a] += extra * (1f - pivot);
            }
        }

        bool AxisOn(int axis) => axis == 0 ? m_Horizontal : m_Vertical;

        // How far the content, moved by delta (view space), must go back to sit within the view's edges.
        Vector2 EdgeOffset(Vector2 delta)
        {
            var offset = Vector2.zero;
            if (m_MovementType == MovementType.Unrestricted || m_Content == null) return offset;
            ContentExtent(out var min, out var max);
            var r = viewRect.rect;
            for (int a = 0; a < 2; a++)
            {
                if (!AxisOn(a)) continue;
                float cmin = min[a] + delta[a], cmax = max[a] + delta[a];
                float vmin = a == 0 ? r.xMin : r.yMin, vmax = a == 0 ? r.xMax : r.yMax;
                if (cmin > vmin + 0.001f) offset[a] = vmin - cmin;
                else if (cmax < vmax - 0.001f) offset[a] = vmax - cmax;
            }
            return offset;
        }

        void MoveContent(Vector2 viewDelta)
        {
            if (viewDelta == Vector2.zero) return;
            m_Content.position += viewRect.TransformVector(viewDelta);
        }

        Vector2 ContentPositionInView() => m_Content == null ? Vector2.zero : (Vector2)viewRect.InverseTransformPoint(m_Content.position);

        float GetNormalizedPosition(int axis)
        {
            if (m_Content == null) return 0f;
            ContentExtent(out var min, out var max);
            var r = viewRect.rect;
            float vmin = axis == 0 ? r.xMin : r.yMin, vsize = axis == 0 ? r.width : r.height;
            float hidden = (max[axis] - min[axis]) - vsize;
            if (hidden <= 0.001f) return vmin > min[axis] + 0.001f ? 1f : 0f;
            return (vmin - min[axis]) / hidden;
        }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null) return;
            ContentExtent(out var min, out var max);
            var r = viewRect.rect;
            float vmin = axis == 0 ? r.xMin : r.yMin, vsize = axis == 0 ? r.width : r.height;
            float hidden = (max[axis] - min[axis]) - vsize;
            float delta = (vmin - value * hidden) - min[axis];
            if (Mathf.Abs(delta) < 0.01f) return;
            var move = Vector2.zero; move[axis] = delta;
            MoveContent(move);
            m_Velocity[axis] = 0f;
            ReportMove();
        }

        void ReportMove()
        {
            var pos = ContentPositionInView();
            if (pos == prevPosition) return;
            prevPosition = pos;
            // Only the scrollbar values follow the content here; each handle's size is never set.
            // Unity sizes each handle to the share of the content that the view shows.
            if (m_HorizontalScrollbar != null) m_HorizontalScrollbar.SetValueWithoutNotify(horizontalNormalizedPosition);
            if (m_VerticalScrollbar != null) m_VerticalScrollbar.SetValueWithoutNotify(verticalNormalizedPosition);
            m_OnValueChanged.Invoke(normalizedPosition);
        }

        void Listen(bool on)
        {
            if (!isActiveAndEnabled) return;
            foreach (var (bar, set) in new (Scrollbar, UnityAction<float>)[] { (m_HorizontalScrollbar, SetHorizontalFromBar), (m_VerticalScrollbar, SetVerticalFromBar) })
            {
                if (bar == null) continue;
                if (on) bar.onValueChanged.AddListener(set); else bar.onValueChanged.RemoveListener(set);
            }
        }
        void SetHorizontalFromBar(float v) => SetNormalizedPosition(v, 0);
        void SetVerticalFromBar(float v) => SetNormalizedPosition(v, 1);

        protected override void OnEnable()
        {
            base.OnEnable();
            Listen(true);
            prevPosition = lastFramePosition = ContentPositionInView();
        }
        protected override void OnDisable()
        {
            Listen(false);
            m_Dragging = false;
            m_Velocity = Vector2.zero;
            base.OnDisable();
        }

        public override bool IsActive() => base.IsActive() && m_Content != null;

        static float Rubber(float overStretching, float viewSize) =>
            (1f - 1f / (Mathf.Abs(overStretching) * 0.55f / Mathf.Max(viewSize, 1e-3f) + 1f)) * viewSize * Mathf.Sign(overStretching);

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) m_Velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            dragStartPointer = eventData.position;
            dragStartContent = m_Content.position;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            var view = viewRect;
            // The pointer's screen delta is used directly as a world-space vector, with no camera
            // projection. Unity maps pointer positions into the view through the event camera, so
            // on camera or world-space canvases a drag here moves the content by a different
            // amount.
            Vector2 local = view.InverseTransformVector(eventData.position - dragStartPointer);
            if (!m_Horizontal) local.x = 0f;
            if (!m_Vertical) local.y = 0f;
            m_Content.position = dragStartContent + view.TransformVector(local);
            var offset = EdgeOffset(Vector2.zero);
            if (m_MovementType == MovementType.Clamped) MoveContent(offset);
            else if (m_MovementType == MovementType.Elastic && offset != Vector2.zero)
            {
                var size = view.rect.size;
                var fix = Vector2.zero;
                for (int a = 0; a < 2; a++)
                    if (offset[a] != 0f) fix[a] = offset[a] + Rubber(-offset[a], size[a]);
                MoveContent(fix);
            }
            ReportMove();
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            m_Dragging = false;
        }

        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsActive()) return;
            var delta = data.scrollDelta;
            delta.y *= -1f;
            if (m_Vertical && !m_Horizontal) { if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) delta.y = delta.x; delta.x = 0f; }
            if (m_Horizontal && !m_Vertical) { if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x)) delta.x = delta.y; delta.y = 0f; }
            var move = delta * m_ScrollSensitivity;
            if (m_MovementType == MovementType.Clamped) move += EdgeOffset(move);
            MoveContent(move);
            ReportMove();
        }

        protected virtual void LateUpdate()
        {
            if (m_Content == null) return;
            float dt = Time.unscaledDeltaTime;
            if (dt <= 0f) return;
            var offset = EdgeOffset(Vector2.zero);
            if (!m_Dragging && (offset != Vector2.zero || m_Velocity != Vector2.zero))
            {
                var move = Vector2.zero;
                for (int a = 0; a < 2; a++)
                {
                    if (m_MovementType == MovementType.Elastic && offset[a] != 0f)
                    {
                        float speed = m_Velocity[a];
                        move[a] = Mathf.SmoothDamp(0f, offset[a], ref speed, m_Elasticity, Mathf.Infinity, dt);
                        m_Velocity[a] = Mathf.Abs(speed) < 1f ? 0f : speed;
                    }
                    else if (m_Inertia)
                    {
                        float v = m_Velocity[a] * Mathf.Pow(m_DecelerationRate, dt);
                        m_Velocity[a] = Mathf.Abs(v) < 1f ? 0f : v;
                        move[a] = m_Velocity[a] * dt;
                    }
                    else m_Velocity[a] = 0f;
                }
                if (m_MovementType == MovementType.Clamped) move += EdgeOffset(move);
                MoveContent(move);
            }
            if (m_Dragging && m_Inertia)
            {
                var measured = (ContentPositionInView() - lastFramePosition) / dt;
                m_Velocity = Vector2.Lerp(m_Velocity, measured, dt * 10f);
            }
            lastFramePosition = ContentPositionInView();
            ReportMove();
        }
    }
}
