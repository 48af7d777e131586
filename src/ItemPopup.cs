using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Shared.Database.Game;
using UniRx;
using System;

public class ItemPopup : BasePopup
{

    [field: SerializeField]
    public Button GetBtn { get; private set; }

    [field: SerializeField]
    public Button CloseBtn { get; private set; }
    
    private BaseAnimator _animator;

    [SerializeField]
    private Camera _renderTextureCamera;

    [SerializeField]
    private RawImage _rawImage;

    private RenderTexture _renderTexture;

    /// <summary>
    /// Selects the skin to preview, then sends the preview camera's output to the RawImage.
    /// </summary>
    public void Init(SkinDTO skin)
    {
        // 스킨 미리보기 렌더텍스쳐
        Debug.Log($"[ItemPopup] preview {skin.ModelName}");
        CreateRenderTexture();
    }

    /// <summary>Previews the skin; get answers onGet and close hides it, then answers onClose (no ad button here).</summary>
    public void Init(SkinDTO skin, Action onGet, Action onClose, Action onAd)
    {
        Init(skin);
        GetBtn.onClick.AddListener(() => onGet?.Invoke());
        CloseBtn.onClick.AddListener(() => Hide(onClose));
    }

    public IEnumerator ShowParticle()
    {
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>The lottery lands on the given skin.</summary>
    public IEnumerator LotterySkinCoroutine(int skinId)
    {
        yield return new WaitForSeconds(1f);
        Debug.Log($"[ItemPopup] skin {skinId}");
    }

    public IEnumerator ShowAnimation(Action callBack)
    {
        yield return null;
    }

    private void CreateRenderTexture()
    {
        // Create a render texture at runtime
        _renderTexture = new RenderTexture(450, 300, 4);

        // and set it to the camera
        _renderTextureCamera.targetTexture = _renderTexture;

        // Set the RawImage component to display the rendered texture
        _rawImage.texture = _renderTexture;
    }

    private void ReleaseRenderTexture()
    {
        // Release Resources
        if (_renderTextureCamera && _renderTextureCamera.targetTexture)
        {
            // Release frees the GPU memory before the camera stops targeting the texture; Destroy
            // below then frees the object itself.
            _renderTextureCamera.targetTexture.Release();
            _renderTextureCamera.targetTexture = null;
        }

        if (_renderTexture)
        {
            Destroy(_renderTexture);
            _renderTexture = null;
        }
    }
}
