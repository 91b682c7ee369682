/*
 * Base for pickups; subclasses implement Grab and use grabbed so it acts once.
 */
using UnityEngine;

/// <summary>
/// なんか拾ったり当たったりすると何かが起こるItemの基底クラス
/// 起こる内容は継承先のクラスで実装されていることが期待される
/// </summary>
public abstract class Item : ColliderVisibleEnable
{

	protected bool grabbed;
	
	public abstract void Grab();
}
