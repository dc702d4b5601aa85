/*
 * List entry for one toy: taps report level begin or quit to Tracking, and UpdateState shows the
 * star for favourites.
 */
using CalveNor.Antistress.Trackings;
using UnityEngine;
using UnityEngine.UI;

namespace CalveNor.Antistress.UI
{
    internal class ToyListItem : MonoBehaviour
    {
        public string toyId;
        public Image iconImage;
        public Transform star;

        public void Pressed()
        {
			Tracking.instance.TrackLevelBegin(toyId);
		}

        public void LongPressed()
        {
			// Time.time is seconds since the game started.
			Tracking.instance.TrackLevelQuit(toyId, Time.time);
		}

        internal void UpdateState(bool animate = false)
        {
            star.gameObject.SetActive(Models.Toy.Find(toyId).favorite);
        }
    }
}
