/*
 * Unity component that receives 2D trigger-enter events and does nothing with them.
 */
using UnityEngine;

namespace HotFix_Project
{
	public class CollideCheck2D : MonoBehaviour {

		public void OnTriggerEnter2D(Collider2D collision) {
		}
	}
}
