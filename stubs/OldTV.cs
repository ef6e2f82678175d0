// Stand-in for the two components of the Old TV screen effect (not its code): SEffect holds them
// and calls nothing on them.
using UnityEngine;

public class OLDTVScreen : MonoBehaviour { }

public class OLDTVTube : MonoBehaviour { }
