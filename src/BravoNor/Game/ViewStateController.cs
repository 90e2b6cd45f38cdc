using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.Game
{
	/// <summary>
	/// The base view state controller class.
	/// 
	/// This should only be subclassed by view state controllers
	/// and not used on its own.
	/// </summary>
	public class ViewStateController
	{
		private readonly AnimatorController Animator;

		public ViewStateController(AnimatorController animator)
		{
			this.Animator = animator;
		}

		/// <summary>
		/// Sets the animator parameter only when the entity has a component of type T; when it
		/// lacks one, nothing is changed or reset.
		/// </summary>
		protected void SetParameterForComponent<T>(AnimationParameter parameter, Entity entity)
			where T : Component
		{
			bool hasComponent = entity.HasComponent<T>();

			if (hasComponent)
			{
				Animator.SetParameter(parameter);
			}
		}
	}
}
