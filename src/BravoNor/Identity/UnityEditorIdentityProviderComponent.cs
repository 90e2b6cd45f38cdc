using UnityEngine;

namespace BravoNor.Identity
{
	/// <summary>
	/// Root-scene component that the editor's identity setup sits on; AppContext binds it when the
	/// root view holds one.
	/// </summary>
	public class UnityEditorIdentityProviderComponent : MonoBehaviour
	{
	}
}
