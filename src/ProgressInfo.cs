using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage progress: turn limit of the current star, a bar and the star image.
/// </summary>
public class ProgressInfo : MonoBehaviour
{
    [SerializeField] protected Text mTurnLimit_Text;
    [SerializeField] protected Image mBar_Image;
    [SerializeField] protected Image mStar_Image;

    public void SetActive(bool _value)
    {
        gameObject.SetActive(_value);
    }
    public void SetTurnLimit(string _turnLimit)
    {
        mTurnLimit_Text.text = _turnLimit;
    }
    public void SetValue(float _value)
    {
        mBar_Image.fillAmount = _value;
    }
    public void SetSprite(Sprite _sprite)
    {
        mStar_Image.sprite = _sprite;
    }
}
