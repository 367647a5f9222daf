/*
 * Shows localized text for a key on a UI object and refreshes it when the key is set or the
 * language changes. Text is fetched through Localization, which is initialized from Resources on
 * first use, then written to the first target found: an assigned ALocalizableComponent, a
 * TextMeshProUGUI on the same object, or the text mesh of a Button there. The language-changed
 * handler is added in Start and removed in OnDestroy so destroyed objects are not called back.
 */
using NLog;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextLocalizer : MonoBehaviour
{
    [SerializeField]
    [HideInInspector]
    protected string _key;
    public ALocalizableComponent target;
    private TextMeshProUGUI _textComponent;
    private Button _buttonComponent;

    public string key
    {
        get => _key;
        // Setting the key redraws the text at once, even before Start has run.
        set
        {
            _key = value;
            Refresh();
        }
    }

    private TextMeshProUGUI textComponent
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed component as missing, so the
            // lookup is tried again.
            if (!_textComponent)
            {
                _textComponent = gameObject.GetComponent<TextMeshProUGUI>();
            }
            return _textComponent;
        }
    }

    private Button buttonComponent
    {
        get
        {
            if (!_buttonComponent)
            {
                _buttonComponent = gameObject.GetComponent<Button>();
            }
            return _buttonComponent;
        }
    }

    protected virtual string GetText(string key)
    {
        if (!Localization.isInitialized)
        {
            Localization.Init(new ResourceLocalizationLoader());
        }
        string content = Localization.GetContent(key);
        return content;
    }

    public string[] GetAvailableKeys()
    {
        if (!Localization.isInitialized)
        {
            Localization.Init(new ResourceLocalizationLoader());
        }
        return Localization.GetTextKeys();
    }

    protected void Start()
    {
        Refresh();
        AddLanguageChangedListener();
    }

    protected void OnDestroy()
    {
        RemoveLanguageChangedListener();
    }

    private void AddLanguageChangedListener()
    {
        Localization.LanguageChanged += Refresh;
    }

    private void RemoveLanguageChangedListener()
    {
        Localization.LanguageChanged -= Refresh;
    }

    protected void Refresh()
    {
        // A null or empty key leaves the current text unchanged.
        if (!string.IsNullOrEmpty(_key))
        {
            string text = GetText(_key);
            UpdateComponents(text);
        }
    }

    private void UpdateComponents(string text)
    {
        if (target != null)
        {
            target.text = text;
        }
        else if ((bool) textComponent)
        {
            textComponent.text = text;
            textComponent.SetText(text);
        }
        else if ((bool)buttonComponent)
        {
            TextMeshProUGUI textComp = buttonComponent.GetTextMesh();
            textComp.text = text;
            textComp.SetText(text);
        }
        else
        {
            Log.Warn($"There is no Text component to update with text '{text}'!");
        }
    }
}
