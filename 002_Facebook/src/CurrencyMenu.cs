/*
 * Labels each purchase icon with its currency amount and turns its button press into a purchase
 * attempt, unless the scroller has moved.
 */
using UnityEngine;

public class CurrencyMenu : MonoBehaviour 
{
	public Scroller scroller;
	public CurrencyPurchaseIcon[] currencyPurchaseIcons;	

	void Start()
	{
		// Needs one icon per amount, in the same order.
		for (int i = 0; i < CurrencyControl.purchaseAmounts.Length; i++)
		{
			currencyPurchaseIcons[i].SetCurrencyAmount(CurrencyControl.purchaseAmounts[i]);
			currencyPurchaseIcons[i].ButtonPressedEvent += PurchaseButtonPressed;
		}
	}

	private void PurchaseButtonPressed(int buttonId)
	{
		if (!scroller.HasScrollerMoved())
		{
			AppControl.inst.AttemptPurchase(CurrencyControl.currencyPurchaseIds[buttonId]);
		}
	}
}
