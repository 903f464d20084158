// Stand-in for the tk2d plug-in's sprites: a sprite keeps its sprite name, colour and clip
// rectangle; there are no sprite collections, so any name is accepted, and a blank placeholder's sprite that was
// never set is the one named after its object (as the missing prefab would show one). It draws nothing.
using UnityEngine;

public class tk2dSpriteDefinition {
	public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour {
}

public class tk2dBaseSprite : MonoBehaviour {
	tk2dSpriteDefinition current;

	public Color color = Color.white;

	public tk2dSpriteDefinition CurrentSprite { get { return current ?? new tk2dSpriteDefinition { name = gameObject.isPlaceholder ? name : "" }; } }

	public void SetSprite (string spriteName) {
		current = new tk2dSpriteDefinition { name = spriteName };
	}
}

public class tk2dSprite : tk2dBaseSprite {
}

public class tk2dClippedSprite : tk2dBaseSprite {
	/// <summary>The visible part of the sprite, in 0..1 of its size.</summary>
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}
