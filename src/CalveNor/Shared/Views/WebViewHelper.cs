/*
 * Wraps a WebViewObject on a new GameObject in two ways. SetupCommon followed by Show opens the
 * constructor's address and reports the page's back or close message. OpenWebView builds a
 * transparent, interactive view fitted to margins taken from the camera size and GameState's media
 * config. Both replace the shared webViewGameObject and webViewObject fields, which Close blanks
 * and hides. SetupCommon must run before Show, which uses the object it creates.
 */
using UnityEngine;

namespace CalveNor.Shared.Views
{
    public class WebViewHelper
    {
        private GameObject webViewGameObject;
        private WebViewObject webViewObject;
        private readonly string url;
        /// <summary>
        /// Set by Show; called with true for "back" and false for "close".
        /// </summary>
        private System.Action<bool> onClose;

        /// <summary>
        /// A full-screen web view of this address, made by SetupCommon and opened by Show.
        /// </summary>
        internal WebViewHelper(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// Creates the web view on this background colour; the page's "back" message closes and
        /// destroys it going backward, its "close" message closes and destroys it.
        /// </summary>
        internal void SetupCommon(string backgroundColor)
        {
            webViewGameObject = new GameObject("WebViewObject");
            webViewObject = webViewGameObject.AddComponent<WebViewObject>();
            // On every page load the ld callback sets the body background to the given colour
            // through JavaScript; errors are only logged.
            webViewObject.Init(
                cb: msg =>
                {
                    // Any other message is ignored; each handled message hides the view, destroys
                    // it and reports once.
                    if (msg != "back" && msg != "close") return;
                    Close();
                    Object.Destroy(webViewGameObject);
                    onClose?.Invoke(msg == "back");
                },
                err: msg => Debug.LogWarning($"WebViewHelper error: {msg}"),
                ld: msg => webViewObject.EvaluateJS($"document.body.style.background='{backgroundColor}'"),
                transparent: false);
        }

        /// <summary>
        /// Loads the address and shows it; onClose gets whether the page went backward.
        /// </summary>
        internal void Show(System.Action<bool> onClose)
        {
            this.onClose = onClose;
            webViewObject.LoadURL(url);
            webViewObject.SetVisibility(true);
        }

        //call this method to see the web site displayed
        internal void OpenWebView(RectTransform contentRectTransform, string url)
        {
            // Blanks and hides any earlier view first, then destroys it so the new object takes its
            // place.
            Close();
            if (webViewGameObject != null)
                Object.Destroy(webViewGameObject);

            webViewGameObject = new GameObject("WebViewObject");
            webViewObject = webViewGameObject.AddComponent<WebViewObject>();

            // On each load the page is sent the system language name through postMessage. The
            // other callbacks only log, putting "unknown error" in place of an empty message.
            webViewObject.Init(
                cb:  msg => Debug.Log($"WebViewHelper: {(string.IsNullOrEmpty(msg) ? "unknown error" : msg)}"),
                err: msg => Debug.LogWarning($"WebViewHelper error: {(string.IsNullOrEmpty(msg) ? "unknown error" : msg)}"),
                ld: msg => webViewObject.EvaluateJS($"window.postMessage('{Application.systemLanguage}')"),
                started: msg => Debug.Log($"WebViewHelper started: {(string.IsNullOrEmpty(msg) ? "unknown error" : msg)}"),
                hooked: msg => Debug.Log($"WebViewHelper started: {(string.IsNullOrEmpty(msg) ? "unknown error" : msg)}"),
                transparent: true);

            double camWidth = Camera.main.scaledPixelWidth;
            double camHeight = Camera.main.scaledPixelHeight;

            // Default margins are fractions of the camera's scaled pixel size; a config value
            // replaces one only when it is above 0, so zero keeps the default.
            double rightMargin = .22;
            double topMargin = .476;
            double leftMargin = .0553;
            double bottomMargin = .6;
            if (GameState.instance.mediaConfigDTO != null)
            {
                if (GameState.instance.mediaConfigDTO.RightMargin > 0)
                    rightMargin = GameState.instance.mediaConfigDTO.RightMargin;

                if (GameState.instance.mediaConfigDTO.TopMargin > 0)
                    topMargin = GameState.instance.mediaConfigDTO.TopMargin;

                if (GameState.instance.mediaConfigDTO.LeftMargin > 0)
                    leftMargin = GameState.instance.mediaConfigDTO.LeftMargin;

                if (GameState.instance.mediaConfigDTO.BottomMargin > 0)
                    bottomMargin = GameState.instance.mediaConfigDTO.BottomMargin;
            }

            var offsetMax = new Vector2((float)(-camWidth * rightMargin), (float)(-camHeight * topMargin));
            var offsetMin = new Vector2((float)(camWidth * leftMargin), (float)(camHeight * bottomMargin));

            // SetMargins takes left, top, right and bottom in pixels; the negations undo the signs
            // in offsetMax, and the int casts truncate. Example with 1080×1920 and the defaults:
            // left 59 (59.724), top 913 (913.92), right 237 (237.6), bottom 1152.
            webViewObject.SetMargins(
                (int)offsetMin.x,
                (int)-offsetMax.y,
                (int)-offsetMax.x,
                (int)offsetMin.y
                );

            // The GameObject goes to the rect's screen centre as mapped by GetPosition and is
            // scaled to the size from GetRectTransformBounds.
            Bounds bounds = GetRectTransformBounds(Camera.main, contentRectTransform);
            Vector3 transformValue = GetPosition(Camera.main, bounds.center);

            webViewGameObject.transform.localPosition = transformValue;
            webViewGameObject.transform.localScale = new Vector3(bounds.size.x, bounds.size.y, 1f);

            webViewObject.SetCameraAccess(true);
            webViewObject.SetInteractionEnabled(true);
            // Loads the url argument, which shadows the field set by the constructor.
            webViewObject.LoadURL(url);

            webViewObject.SetVisibility(true);
        }

        internal void Close()
        {
            if (webViewObject != null)
            {
                // Loading a blank page before hiding clears the current page; the null check lets
                // Close run before any view exists.
                webViewObject.LoadURL("about:blank");
                webViewObject.SetVisibility(false);
            }
        }

        Bounds GetRectTransformBounds(Camera camera, RectTransform transform)
        {
            var objectScale = transform.transform.localScale;
            var screenCorners = new Vector3[4];
            // Corners come in the order bottom-left, top-left, top-right, bottom-right, so [1]−[0]
            // is vertical and [2]−[1] horizontal.
            transform.GetWorldCorners(screenCorners);

            float height = ((screenCorners[1] - screenCorners[0]) / 2) .y * objectScale.y;
            float width = ((screenCorners[2] - screenCorners[1]) / 2).x * objectScale.x;

            // Example: corners (0,0), (0,10), (20,10) at scale 1 give height 5, width 10 and
            // centre (10,5), which is top-left moved half right and half down.
            Vector3 centerPoint = new Vector3(screenCorners[1].x + width, screenCorners[1].y - height);

            // Only the centre is converted to screen pixels; the size is returned as computed
            // above.
            Vector3 newPoint = camera.WorldToScreenPoint(centerPoint);

            return new Bounds(newPoint, new Vector3(width, height));
        }

        Vector3 GetPosition(Camera camera, Vector3 position)
        {
            // Example: 1080 pixels wide, x 810 becomes 0.75, then (0.75−0.5)×10 = 2.5. The screen
            // centre maps to 0, the edges to ±5, and z is set to 0.
            position.Scale(new Vector3(1f / camera.pixelWidth, 1f / camera.pixelHeight, 1f));
            position = new Vector3((position.x - .5f) * 10f, (position.y - .5f) * 10f, 0f);

            return position;
        }

    }
}
