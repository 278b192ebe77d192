using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CLASS WHICH HAS THE INFO TO THE FILE
/// </summary>
public class FileObject : MonoBehaviour {

    /// <summary>
    /// THE ICON
    /// </summary>
    public Image icon;
    
    /// <summary>
    /// THE NAME OF THE FILE
    /// </summary>
    public Text name;

    /// <summary>
    /// RECT TO CHANGE THE POSITION
    /// </summary>
    public RectTransform rect_Transform;
    
    /// <summary>
    /// THE TYPE OF THE FILE
    /// </summary>
    TypeArchive type_Archive;

    public void SetIcon(Sprite sprite)
    {
        icon.sprite = sprite;
    }

    public void SetName(string text)
    {
        name.text = text;
    }

    public void SetPosition(Vector2 position)
    {
        rect_Transform.anchoredPosition = position;
    }
    
    public void SetTypeArchive(TypeArchive t_Archive)
    {
        type_Archive = t_Archive;
    }
    
    public TypeArchive GetTypeArchive()
    {
        return type_Archive;
    }
    
    public void SetAlpha(float alpha)
    {
        icon.canvasRenderer.SetAlpha(alpha);
        name.canvasRenderer.SetAlpha(alpha);
    }
    
    public void Select()
    {
        // Needs one active object tagged FileBrowser. FindGameObjectWithTag skips inactive objects
        // and returns null when none is found, which throws here.
        FileBrowserMELROVO f_script = GameObject.FindGameObjectWithTag("FileBrowser").GetComponent<FileBrowserMELROVO>();
        
        f_script.SetNamefile(name.text);
        
        f_script.ChangeColor();
        // ColorBlock is a struct, so the edited copy takes effect only when assigned back below.
        ColorBlock default_Colors = gameObject.GetComponent<Button>().colors;
        default_Colors.normalColor = Color.green;
        gameObject.GetComponent<Button>().colors = default_Colors;
    }
    
}
