/*
 * Uses an item on a character, then runs the base flow with that character as the only actor. The
 * result popup names the used item.
 */
using System.Collections.Generic;




public class CA_UseItem : CAction
{
	private string _itemId;

	#region Actions
	public override void						Execute(List<CharacterEntity> actors) {
		base.Execute(actors);
	}

	public void									Execute(CharacterEntity target, string itemId) {
		TPSingleton<EffectsLog>.Get().Flush();

		// Kept for PrepareActionResultPopup, which reads it to build the item-used popup.
		_itemId = itemId;
		CActionEffect.UseItem(target, itemId);

		Execute(new List<CharacterEntity>{target});
	}

	protected override void						PrepareActionResultPopup() {
		CharacterEntity ce = _OwnerEntity as CharacterEntity;
		if(ce != null) {
			// Item popup only when the owner is a character; otherwise the base popup is used.
			TPSingleton<Logic>.Get().ActionResultPopup.PrepareForItemUsed(_itemId, ce);
		}
		else {
			base.PrepareActionResultPopup();
		}
	}
	#endregion
}
