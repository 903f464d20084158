// Stand-in for the tk2d plug-in's sprites: a sprite keeps its sprite name, colour and clip
// rectangle; there are no sprite collections, so any name is accepted. It draws nothing.
using UnityEngine;

public class tk2dSpriteDefinition {
	public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour {
}

public class tk2dBaseSprite : MonoBehaviour {
	tk2dSpriteDefinition current = new tk2dSpriteDefinition { name = "" };

	public Color color = Color.white;

	public tk2dSpriteDefinition CurrentSprite { get { return current; } }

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
