/*
 * Component with a container object and a cell count; its Update does no work.
 */
using UnityEngine;

namespace CalveNor.Shared.Views
{
    public class GridScale : MonoBehaviour
    {
        public GameObject container;
        public int cellCount;
		
        private void Update()
        {
			
        }
    }
}
