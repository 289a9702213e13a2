/*
 * Fetches an image over HTTP in a coroutine and, on success, shows it on the given Image as a
 * center-pivoted sprite named after the URL's file name.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 异步下载图片, 下载完显示在Image上
/// </summary>
public class AsyncImageDownload : MonoBehaviour
{
    public void SetAsyncImage(string url, Image image)
    {
        StartCoroutine(DownloadImage(url, image));
    }

    private IEnumerator DownloadImage(string url, Image image)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.SendWebRequest();
        if (!request.isNetworkError && !request.isHttpError && image != null)
        {
            // The 2x2 size is a placeholder, because LoadImage resizes the texture to the decoded
            // image; if decoding fails, the Image keeps its old sprite.
            Texture2D texture = new Texture2D(2, 2);
            if (texture.LoadImage(request.downloadHandler.data))
            {
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                sprite.name = Path.GetFileNameWithoutExtension(url);
                image.sprite = sprite;
            }
        }
        request.Dispose();
    }
}
