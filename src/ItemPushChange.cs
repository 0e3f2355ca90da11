/// <summary>
/// Starts the avatar's teach push (when its id is positive) on the first qualifying player hit;
/// allowHit blocks repeats until OnReset restores it.
/// </summary>
public class ItemPushChange : BaseItem
{
		private bool allowHit = true;

		protected override void OnHitByAvatar (Avatar avatar, UnityEngine.Collider collider)
		{
				if (avatar.IsPlayer && allowHit && avatar.flags.isTeach && avatar.flags.teachChangePushId > 0) {
						allowHit = false;
						PortMgr.portUI.StartPush (avatar.flags.teachChangePushId);
				}
		}

		protected override void OnReset ()
		{
				base.OnReset ();
				allowHit = true;
		}
}
