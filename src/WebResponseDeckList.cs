/*
 * Applies a server deck response to the deck inventory. A current list replaces all decks, updated
 * swaps matching decks by DeckIdx and makes each one the current deck, and created appends new
 * decks.
 */
using UnityEngine;
public class WebResponseDeckList
{
	public static void Set(WebResponse.ResponseData source) // GET 호출 결과
	{
		ResponseUserDeck deckData = JsonUtility.FromJson<ResponseUserDeck>(source.Value.ToString());

		if(deckData.decks.current != null)
		{
			if (deckData.decks.current.Count > 0)
			{
				// Clears only when current has entries, so an empty current list keeps the
				// existing decks.
				SingletonGO<UserAccount>.Instance.m_DeckInventory.RemoveAllBySlot();
			}

			for(int i=0; i< deckData.decks.current.Count; i++)
			{
				SingletonGO<UserAccount>.Instance.m_DeckInventory.AddItem(deckData.decks.current[i]);
            }
		}

		if (deckData.decks.updated != null)
		{
            for (int i = 0; i < deckData.decks.updated.Count; i++)
			{
                var item = deckData.decks.updated[i];
                // Slot elements are cast to CUserDeck so DeckIdx can be read; ConvertAll builds a
                // new list on every pass of the loop.
                var userDeckList = SingletonGO<UserAccount>.Instance.m_DeckInventory.Slot.ConvertAll(CUserDeck =>
                {
                    return (CUserDeck)CUserDeck;
                });

                int index = userDeckList.FindIndex(v => v.DeckIdx == item.DeckIdx);
				if (index != -1)
				{
					SingletonGO<UserAccount>.Instance.m_DeckInventory.Slot.RemoveAt(index);
					SingletonGO<UserAccount>.Instance.m_DeckInventory.Slot.Insert(index, item);

                    // With several updated decks, the last one replaced ends up as CurDeck.
                    SingletonGO<UserAccount>.Instance.UserInfo.CurDeck = item;
                }
			}
		}

		if (deckData.decks.created != null)
		{
			for (int i = 0; i < deckData.decks.created.Count; i++)
			{
				SingletonGO<UserAccount>.Instance.m_DeckInventory.AddItem(deckData.decks.created[i]);
			}
		}
	}
}
