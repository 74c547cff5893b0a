namespace Zenrorel.VO
{
	/// <summary>
	/// One target of the solo mode: its prefab (1 for the first), value, size and times in seconds.
	/// </summary>
	public class TargetVO
	{
		public int type;
		public int value;
		public float size;
		public float scaleTime;
		public float lifeTime;
	}
}
