/*
 * Finds an atlas frame's sprite by name on first request and caches the result under a key made
 * from the atlas path and frame name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// спрайты кадров атласов: кадр ищется при первом обращении и хранится
public class AtlasFramesCache
{
	private Dictionary<string, Sprite>	_sprites	= new Dictionary<string, Sprite>();

	public Sprite CreateSpriteFromAtlas(string atlasPath, string frameName)
	{
		string key							= atlasPath + "/" + frameName;
		// A frame that is not found is stored as null, so later calls return null without
		// searching again.
		if (!_sprites.ContainsKey(key))
			_sprites[key]					= Array.Find(Resources.LoadAll(atlasPath, typeof(Sprite)), frame => frame.name == frameName) as Sprite;
		return _sprites[key];
	}
}
