// ReSharper disable once CheckNamespace
public class LevelArrowPopup : WorldUIPanel
{
} 
