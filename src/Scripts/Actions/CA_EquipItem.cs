/*
 * Equips an item on a character, then runs the base flow with that character as the only actor.
 * The popup is built for the owning character when there is one.
 */
using System.Collections.Generic;




public class CA_EquipItem : CAction
{
	#region Actions
	public override void						Execute(List<CharacterEntity> actors) {
		base.Execute(actors);
	}

	public void									Execute(CharacterEntity target, string itemId) {
		// The effects log is flushed before the equip effect is applied.
		TPSingleton<EffectsLog>.Get().Flush();

		CActionEffect.EquipItem(target, itemId);

		// Wraps the target in a one-element list to reuse the list-based Execute.
		Execute(new List<CharacterEntity>{target});
	}

	protected override void						PrepareActionResultPopup() {
		CharacterEntity ce = _OwnerEntity as CharacterEntity;
		if(ce != null) {
			TPSingleton<Logic>.Get().ActionResultPopup.PrepareForCharacter(ce, Name, Description);
		}
		else {
			base.PrepareActionResultPopup();
		}
	}
	#endregion
}
