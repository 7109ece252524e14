/*
 * Unity component holding one Image reference, set in the Inspector, with no behaviour.
 */
using UnityEngine.UI;
using UnityEngine.Events;

namespace DuloGames.UI
{
	public class ButtonNameByIcon : UnityEngine.MonoBehaviour
	{
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Image m_Image;

    }
}
