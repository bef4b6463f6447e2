/*
 * Declares an interface that reports sprite collection usage and exposes a forced rebuild.
 */
using UnityEngine;
namespace tk2dRuntime
{
public interface ISpriteCollectionForceBuild
{
	bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
	void ForceBuild();
}

}
