using UnityEngine;

namespace Zenrorel.Model
{
	/// <summary>
	/// A model component on the GameManager object; GameManager.Reset calls ResetModel on each.
	/// </summary>
	public class BaseModel : MonoBehaviour
	{
		public virtual void ResetModel ()
		{
		}
	}
}
