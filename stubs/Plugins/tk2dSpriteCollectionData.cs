// Stand-in for 2D Toolkit's sprite collection asset, named by tk2dRuntime.ISpriteCollectionForceBuild.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour {
}
