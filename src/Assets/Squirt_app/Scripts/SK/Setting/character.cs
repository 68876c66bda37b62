/// <summary>
/// Plain serializable fields that `JsonUtility` turns into and back from the strings stored in
/// `CharacterManager`'s list.
/// </summary>
[System.Serializable]
public class character {
		public int head;
		public int hair;
		public int acc;
		public int chest;
		public int body;
		public int arm;
		public int leg;
		public int weapon;
		public int shield;
		public int hp;
		public int skill1;
		public int skill2;
		public int skill3;
		public float speed;
		public float view;
}
