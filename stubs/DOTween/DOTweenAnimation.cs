// Stand-in for DOTween's DOTweenAnimation component: keeps whether the tween plays.
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public bool isPlaying;
		public void DORewind() => isPlaying = false;
		public void DOPlay() => isPlaying = true;
	}
}
