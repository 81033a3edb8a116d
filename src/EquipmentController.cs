/*
 * Dresses the Spine skeleton on this object with weapon sprites chosen by the player's upgrade
 * level for weapon type typeOfWeapon, read from GameManager. Start builds one region attachment
 * per named slot and assigns it, and Update then re-attaches the same sprites to those slots every
 * frame. At upgrade level zero no slot is changed.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class EquipmentController : MonoBehaviour
{

	public Sprite[] Sprite;

	[SpineSlot]
	public string[] slot;

	public int typeOfWeapon;

	public bool attachOnStart=true;
	public bool keepLoaderInMemory=true;

	SpriteAttachmentLoader[] loader = new SpriteAttachmentLoader[3];
	RegionAttachment[] attachment =new RegionAttachment[3];
	
	// Use this for initialization
	void Start ()
	{
		SkeletonRenderer skeletonRenderer =GetComponent<SkeletonRenderer>();
		for (int i=0; i<slot.Length; i++) {
		

			if (GameManager.GetInstance ().levelUpgrade [typeOfWeapon] > 0) {
				// Sprite holds five sprites per slot, one per upgrade level, so slot 1 at level 3
				// picks index 1*5+3-1 = 7.
				loader [i] = new SpriteAttachmentLoader (Sprite [i*5+GameManager.GetInstance ().levelUpgrade [typeOfWeapon] - 1], Shader.Find ("tk2d/BlendVertexColor"));
			}
			if (GameManager.GetInstance ().levelUpgrade [typeOfWeapon] > 0) {
				attachment [i] = loader [i].NewRegionAttachment (null, Sprite [i*5+GameManager.GetInstance ().levelUpgrade [typeOfWeapon] - 1].name, string.Empty);
				skeletonRenderer.skeleton.FindSlot (slot [i]).Attachment = attachment [i];
			}
		}

		if(!keepLoaderInMemory) loader=null;
	}
	
	// Update is called once per frame
	void Update ()
	{
		SkeletonRenderer skeletonRenderer =GetComponent<SkeletonRenderer>();
		for (int i=0; i<slot.Length; i++) {
			if (GameManager.GetInstance ().levelUpgrade [typeOfWeapon]>0) {
				skeletonRenderer.skeleton.AttachUnitySprite (slot [i], Sprite [i*5+GameManager.GetInstance ().levelUpgrade [typeOfWeapon] - 1], "tk2d/BlendVertexColor");
			}
		}
	}
}
