using UnityEngine;

namespace CalveNor.Shared.ObvaLix
{
    internal static class SimpleAsync
    {
        /// <summary>
        /// Shows its object Delay seconds after Appear.
        /// </summary>
        internal class GameObjectAppear : MonoBehaviour
        {
            internal float Delay;

            internal void Appear() => Invoke(nameof(Show), Delay);

            private void Show() => gameObject.SetActive(true);
        }
    }
}
