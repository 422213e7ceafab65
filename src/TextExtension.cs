/*
 * Extension helpers for uGUI text. One measures how many characters of a string fit a Text's rect
 * and cuts the string with an ellipsis. The other keeps an InputField in static state and loads a
 * word list; a callback splits the list and subscribes a handler that masks listed words with
 * asterisks on every edit.
 */
using UnityEngine;
using UnityEngine.UI;
using TeltaTix;
using GameFramework;
using UnityEngine.Events;

public static class TextExtension
{
    //function to set text with ellipsis 
    public static void SetTextWithEllipsis(this UnityEngine.UI.Text textComponent, string value)
    {
        // create generator
        var textCreator = new UnityEngine.TextGenerator();

        // get rect and generation settings
        var rectTransform = textComponent.GetComponent<RectTransform>();
        // Settings use the rect's size at call time, so the fit reflects the current layout.
        var generationSettings = textComponent.GetGenerationSettings(rectTransform.rect.size);

        // create text 
        textCreator.Populate(value, generationSettings);

        // getting the last visible character
        int charCountVisible = textCreator.characterCountVisible;

        string updatedText = value;

        // Example: 20 characters with 12 visible gives the first 11 plus the ellipsis, so the
        // ellipsis takes the last visible slot; Max keeps the length at zero or above.
        if (value.Length > charCountVisible)
        {
            updatedText = value.Substring(0, Mathf.Max(0, charCountVisible - 1));
            updatedText += "…";
        }
        textComponent.text = updatedText;
    }

    private static string[] sensitiveWord;
    private static InputField pingjiaInput;
    public static void SetSensitiveWord(this InputField inputField)
    {
        if (pingjiaInput != null)
        {
            pingjiaInput.onValueChanged.RemoveListener((UnityAction<string>)OnValueChange);
        }
        pingjiaInput = inputField;
        ResourceUtility.LoadText("SensitiveWord", GetSensitiveWord);
    }
    private static void GetSensitiveWord(string str)
    {
        // Entries are separated by the ideographic comma, and empty entries are skipped by the
        // handler.
        sensitiveWord = str.Split('、');
        pingjiaInput.onValueChanged.RemoveListener((UnityAction<string>)OnValueChange);
        pingjiaInput.onValueChanged.AddListener((UnityAction<string>)OnValueChange);
    }

    public static void OnValueChange(string str)
    {
        if (sensitiveWord == null)
        {
            return;
        }
        foreach (string item in sensitiveWord)
        {
            if (str.Contains(item) && !item.Equals(string.Empty))
            {
                //将敏感词替换为*
                string infoStr = pingjiaInput.text;
                // A two-character word becomes "**", so the text keeps its length.
                int lenth = item.ToCharArray().Length;
                string replaceStr = string.Empty;
                for (int i = 0; i < lenth; i++)
                {
                    replaceStr += "*";
                }
                infoStr = str.Replace(item, replaceStr);
                pingjiaInput.text = infoStr;
            }
        }
    }
}
