/*
 * Equips an enemy's Spine skeleton with weapon sprites chosen by the current map rather than by
 * upgrades. Start turns maps 1 to 4 into weapon types 1 to 4 and any other map into 5. It then
 * builds and assigns one region attachment per slot, using the same five-per-slot sprite layout,
 * and nothing runs after Start.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class EquipmentEnemyController : MonoBehaviour
{
	
	public Sprite[] Sprite;
	
	[SpineSlot]
	public string[] slot;
	
	int typeOfWeapon;
	
	public bool attachOnStart=true;
	public bool keepLoaderInMemory=true;
	
	SpriteAttachmentLoader[] loader = new SpriteAttachmentLoader[3];
	RegionAttachment[] attachment =new RegionAttachment[3];
	
	// Use this for initialization
	void Start ()
	{
		if (GameManager.GetInstance ().map == 1) {
			typeOfWeapon = 1;
		} else if (GameManager.GetInstance ().map == 2) {
			typeOfWeapon = 2;
		} else if (GameManager.GetInstance ().map == 3) {
			typeOfWeapon = 3;
		} else if (GameManager.GetInstance ().map == 4) {
			typeOfWeapon = 4;
		} else {
			typeOfWeapon = 5;
		}
		
		SkeletonRenderer skeletonRenderer =GetComponent<SkeletonRenderer>();
		for (int i=0; i<slot.Length; i++) {
			// Map 2 on slot 1 gives index 1*5+2-1 = 6.
			loader [i] = new SpriteAttachmentLoader (Sprite [i*5+typeOfWeapon - 1], Shader.Find ("tk2d/BlendVertexColor"));
			attachment [i] = loader [i].NewRegionAttachment (null, Sprite [i*5+typeOfWeapon - 1].name, string.Empty);
			skeletonRenderer.skeleton.FindSlot (slot [i]).Attachment = attachment [i];
		}
		
		if(!keepLoaderInMemory) loader=null;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
