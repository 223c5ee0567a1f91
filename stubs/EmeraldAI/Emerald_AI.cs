// Stand-in for the Emerald AI component: only its enabled state.
public class Emerald_AI : UnityEngine.MonoBehaviour { }
