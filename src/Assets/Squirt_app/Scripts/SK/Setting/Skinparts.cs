/*
 * Builds a character's visible body from numbered part prefabs. A caller passes setSkin either a
 * JSON string or nine part indexes. setSkin first empties every mount transform, then loads each
 * part from a Resources path such as Parts/Head/<index> and parents it to the matching mount. Each
 * Create method clamps its index against a count on CharacterManager before loading. Arm and leg
 * pieces are loaded once per side from the same prefab, and the right-side copy is mirrored
 * through a negative X scale.
 */
using UnityEngine;

public class Skinparts : MonoBehaviour {

		/// <summary>
		/// Mount points that the part prefabs are parented to; setSkin clears the children of all
		/// sixteen before it rebuilds.
		/// </summary>
		public Transform Head;
		public Transform Hair;
		public Transform HeadAccesories;
		public Transform RShoulder;
		public Transform RElbow;
		public Transform RWeapon;
		public Transform LShoulder;
		public Transform LElbow;
		public Transform LShield;
		public Transform Chest;
		public Transform Spine;
		public Transform LowerSpine;

		public Transform RHip;
		public Transform RKnee;
		public Transform LHip;
		public Transform LKnee;

		/// <summary>
		/// Shared local transform values written onto every new part: zero offset, identity
		/// rotation, and either a plain scale (s1) or an X-mirrored scale (s) used for the
		/// right-side arm and leg pieces.
		/// </summary>
		Vector3 v = new Vector3 (0, 0, 0);
		Vector3 s = new Vector3 (-1, 1, 1);
		Vector3 s1 = new Vector3 (1, 1, 1);
		Quaternion q = Quaternion.Euler (new Vector3 (0, 0, 0));

		void Start ()
		{
	
		}

		public void setSkin (string s)
		{
				// The JSON must deserialize into the character type; only its nine part fields are
				// used here, and each is passed unchanged to the integer overload.
				character c = JsonUtility.FromJson<character> (s);
				setSkin (c.head, c.hair, c.acc, c.chest, c.body, c.arm, c.leg, c.weapon, c.shield);
		}

		public void setSkin (int head, int hair, int acc, int chest, int body, int arm, int leg, int weapon, int shield)
		{
				// All mounts are emptied before any part is created, so a repeated call replaces
				// the previous outfit instead of stacking new prefabs on top of it.
				NGUITools.DestroyChildren (Head);
				NGUITools.DestroyChildren (Hair);
				NGUITools.DestroyChildren (HeadAccesories);
				NGUITools.DestroyChildren (RWeapon);
				NGUITools.DestroyChildren (LShield);

				NGUITools.DestroyChildren (RShoulder);
				NGUITools.DestroyChildren (RElbow);
				NGUITools.DestroyChildren (LShoulder);
				NGUITools.DestroyChildren (LElbow);

				NGUITools.DestroyChildren (Chest);
				NGUITools.DestroyChildren (Spine);
				NGUITools.DestroyChildren (LowerSpine);

				NGUITools.DestroyChildren (RHip);
				NGUITools.DestroyChildren (RKnee);
				NGUITools.DestroyChildren (LHip);
				NGUITools.DestroyChildren (LKnee);

				CreateHead (head);
				CreateHair (hair);
				CreateHeadAccesories (acc);

				CreateArm (arm);
				CreateChest (chest);
				CreateBody (body);
				CreateLeg (leg);

				CreateWeapon (weapon);
				CreateShield (shield);
		}

		void CreateHead (int i)
		{
				// Only indexes above the last valid one are clamped, and 9999 is let through
				// untouched: with HEAD_COUNT 5, an index of 7 loads Parts/Head/4, while 9999 loads
				// Parts/Head/9999. Every Create method below repeats this rule with its own count.
				if (CharacterManager.HEAD_COUNT - 1 < i && i != 9999) {
						i = CharacterManager.HEAD_COUNT - 1;
				}
				GameObject instance = Instantiate (Resources.Load ("Parts/Head/" + i), Head) as GameObject;
				// The instance is snapped to its mount with zero offset, identity rotation and
				// unit scale, whatever the prefab's own transform held.
				instance.transform.localPosition = v;
				instance.transform.localRotation = q;
				instance.transform.localScale = s1;
		}

		void CreateHair (int i)
		{
				if (CharacterManager.HAIR_COUNT - 1 < i && i != 9999) {
						i = CharacterManager.HAIR_COUNT - 1;
				}
				GameObject instance = Instantiate (Resources.Load ("Parts/Hair/" + i), Hair) as GameObject;
				instance.transform.localPosition = v;
				instance.transform.localRotation = q;
				instance.transform.localScale = s1;
		}

		void CreateHeadAccesories (int i)
		{
				if (CharacterManager.ACC_COUNT - 1 < i && i != 9999) {
						i = CharacterManager.ACC_COUNT - 1;
				}
				GameObject instance = Instantiate (Resources.Load ("Parts/Accessories/" + i), HeadAccesories) as GameObject;
				instance.transform.localPosition = v;
				instance.transform.localRotation = q;
				instance.transform.localScale = s1;
		}

		void CreateWeapon (int i)
		{
				if (CharacterManager.WEAPON_COUNT - 1 < i && i != 9999) {
						i = CharacterManager.WEAPON_COUNT - 1;
				}
				GameObject instance = Instantiate (Resources.Load ("Parts/Weapon/" + i), RWeapon) as GameObject;
				instance.transform.localPosition = v;
				instance.transform.localRotation = q;
				instance.transform.localScale = s1;
		}

		void CreateShield (int i)
		{
				if (CharacterManager.SHIELD_COUNT - 1 < i && i != 9999) {
						i = CharacterManager.SHIELD_COUNT - 1;
				}
				GameObject instance = Instantiate (Resources.Load ("Parts/Shield/" + i), LShield) as GameObject;
				instance.transform.localPosition = v;
				instance.transform.localRotation = q;
				instance.transform.localScale = s1;
		}

		void CreateArm (int i)
		{
				if (CharacterManager.ARM_COUNT - 1 < i && i != 9999) {
						i = CharacterManager.ARM_COUNT - 1;
				}
				// One arm index drives four pieces: the Shoulder and Elbow prefabs are each loaded
				// twice, the right copies with the mirrored scale s and the left copies with s1.
				GameObject instance = Instantiate (Resources.Load ("Parts/Shoulder/" + i), RShoulder) as GameObject;
				instance.transform.localPosition = v;
				instance.transform.localRotation = q;
				instance.transform.localScale = s;
				GameObject instance1 = Instantiate (Resources.Load ("Parts/Elbow/" + i), RElbow) as GameObject;
				instance1.transform.localPosition = v;
				instance1.transform.localRotation = q;
				instance1.transform.localScale = s;
				GameObject instance2 = Instantiate (Resources.Load ("Parts/Shoulder/" + i), LShoulder) as GameObject;
				instance2.transform.localPosition = v;
				instance2.transform.localRotation = q;
				instance2.transform.localScale = s1;
				GameObject instance3 = Instantiate (Resources.Load ("Parts/Elbow/" + i), LElbow) as GameObject;
				instance3.transform.localPosition = v;
				instance3.transform.localRotation = q;
				instance3.transform.localScale = s1;
		}

		void CreateChest (int i)
		{
				if (CharacterManager.CHEST_COUNT - 1 < i && i != 9999) {
						i = CharacterManager.CHEST_COUNT - 1;
				}
				GameObject instance = Instantiate (Resources.Load ("Parts/Chest/" + i), Chest) as GameObject;
				instance.transform.localPosition = v;
				instance.transform.localRotation = q;
				instance.transform.localScale = s1;
		}

		void CreateBody (int i)
		{
				if (CharacterManager.BODY_COUNT - 1 < i && i != 9999) {
						i = CharacterManager.BODY_COUNT - 1;
				}
				// A body index picks two prefabs from different folders, Spine and Root, which go
				// on the Spine and LowerSpine mounts respectively.
				GameObject instance = Instantiate (Resources.Load ("Parts/Spine/" + i), Spine) as GameObject;
				instance.transform.localPosition = v;
				instance.transform.localRotation = q;
				instance.transform.localScale = s1;
				GameObject instance1 = Instantiate (Resources.Load ("Parts/Root/" + i), LowerSpine) as GameObject;
				instance1.transform.localPosition = v;
				instance1.transform.localRotation = q;
				instance1.transform.localScale = s1;
		}

		void CreateLeg (int i)
		{
				if (CharacterManager.LEG_COUNT - 1 < i && i != 9999) {
						i = CharacterManager.LEG_COUNT - 1;
				}
				// Legs follow the arm pattern, with Hip and Knee prefabs on each side and the
				// right-hand copies mirrored on X.
				GameObject instance = Instantiate (Resources.Load ("Parts/Hip/" + i), RHip) as GameObject;
				instance.transform.localPosition = v;
				instance.transform.localRotation = q;
				instance.transform.localScale = s;
				GameObject instance1 = Instantiate (Resources.Load ("Parts/Knee/" + i), RKnee) as GameObject;
				instance1.transform.localPosition = v;
				instance1.transform.localRotation = q;
				instance1.transform.localScale = s;
				GameObject instance2 = Instantiate (Resources.Load ("Parts/Hip/" + i), LHip) as GameObject;
				instance2.transform.localPosition = v;
				instance2.transform.localRotation = q;
				instance2.transform.localScale = s1;
				GameObject instance3 = Instantiate (Resources.Load ("Parts/Knee/" + i), LKnee) as GameObject;
				instance3.transform.localPosition = v;
				instance3.transform.localRotation = q;
				instance3.transform.localScale = s1;
		}
}
