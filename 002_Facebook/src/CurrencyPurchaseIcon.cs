/*
 * Shows one currency amount as text and, when pressed, raises an event carrying its configured
 * button id.
 */
using UnityEngine;
using System;

public class CurrencyPurchaseIcon : MonoBehaviour 
{
	public Action<int> ButtonPressedEvent;

	public int buttonId;

	public TextMesh currencyAmountText;

	public void SetCurrencyAmount(int currencyAmount)
	{
		currencyAmountText.text = currencyAmount.ToString();
	}

	public void ButtonPressed()
	{
		ButtonPressedEvent(buttonId);
	}
}
