/*
 * Places a level block's LvSetting under a shared root, names it from its colour, type and
 * position, and rebuilds its shield overlay sprite. Target-coloured blocks are also shrunk and
 * turned 45 degrees. For heavy or light shield types a copy of the matching prefab is made and
 * parented to the block; other types end with no overlay.
 */
using UnityEngine;

public class StageMakerManager : MonoBehaviour {

	[SerializeField]public SpriteRenderer light_shield;
	[SerializeField]public SpriteRenderer heavy_shield;
	[SerializeField]public LvSetting lvSettingAsset;
	[SerializeField]public Transform lvsRoot;
	[SerializeField]public int star3;
	[SerializeField]public int star2;

	/* 1. 루트오브젝트를 만든 후
	 * 2. 자식으로 lvSetting사용
	 * 3. lvSetting실 가지고 이펙트만들기. 
	 * */
	public void ApplyLvSetting( LvSetting _lvSetting )
	{
		_lvSetting.transform.parent = lvsRoot;
		_lvSetting.transform.localPosition = new Vector2( _lvSetting.Get.GetPosX, _lvSetting.Get.GetPosY );
		_lvSetting.gameObject.name = _lvSetting.Get.GetBlockColor + "_" + _lvSetting.Get.GetBlockType + " "+ _lvSetting.Get.GetPosX +"/" + _lvSetting.Get.GetPosY;

		// Destroying the old overlay first keeps repeated applies from stacking shields on one
		// block.
		if ( _lvSetting.attachted_sr != null )
		{
			DestroyImmediate(_lvSetting.attachted_sr.gameObject);
			_lvSetting.attachted_sr = null;
		}

		SpriteRenderer neo_attachted = null;

		switch ( _lvSetting.Get.GetBlockColor )
		{
		case Block.COLOR.Target:
			_lvSetting.transform.localScale = new Vector3( 0.7f, 0.7f, 0.7f );
			_lvSetting.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, 45 ) );
			break;
		}

		switch ( _lvSetting.Get.GetBlockType )
		{
		case Block.TYPE.HEAVY_SHIELD:
			neo_attachted = Instantiate ( heavy_shield.gameObject ).GetComponent<SpriteRenderer>();
			break;

		case Block.TYPE.LIGHT_SHIELD:
			neo_attachted = Instantiate ( light_shield.gameObject ).GetComponent<SpriteRenderer>();
			break;
		}
		
		if ( neo_attachted != null )
		{
			// Set 5 units nearer on z so the shield draws over the block; the position is set
			// before parenting, and assigning transform.parent keeps world position.
			neo_attachted.transform.position = _lvSetting.transform.position + new Vector3(0,0,-5);
			neo_attachted.transform.parent = _lvSetting.transform;
			_lvSetting.GetComponent<LvSetting>().attachted_sr = neo_attachted;
		}
	}
}
