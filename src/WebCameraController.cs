/*
 * Shows a live webcam feed in this object's RawImage. Start logs every camera device with its
 * index and opens the one at CamDeviceNo. On iPhone and Android it turns the image a quarter turn
 * and swaps its width and height, then starts playback. StopWebCamera ends the feed.
 */
using UnityEngine;
using UnityEngine.UI;

public class WebCameraController : MonoBehaviour {

    //カメラデバイス番号
    public int CamDeviceNo;

    //FPS
    public int FPS = 30;

    //対象カメラ
    public Camera targetCamera;

    //Webカメラ
    private WebCamTexture webCamTexture;

    //Use this for initialization
    void Start () {

        //RawIamgeを取得する
        RawImage img;
        img = gameObject.GetComponents<RawImage> () [0]; 

        //カメラデバイス名を取得する
        WebCamDevice[] devices = WebCamTexture.devices;

        //カメラデバイス名を出力する
        for (var i = 0; i < devices.Length; i++) {
            Debug.Log (i.ToString () + ": " + devices [i].name);
        }

        //WebCamTextureを生成する
        webCamTexture = new WebCamTexture(devices [CamDeviceNo].name);

        //ビューの画像を回転
        if (Application.platform == RuntimePlatform.IPhonePlayer
            || Application.platform == RuntimePlatform.Android) {
            Vector3 rot = transform.localRotation.eulerAngles;
            img.rectTransform.rotation = Quaternion.Euler(rot.x,rot.y,rot.z - 90f);

            Vector3[] worldCorners = new Vector3[4];
            img.rectTransform.GetLocalCorners(worldCorners);
            float width = worldCorners[2].x - worldCorners[0].x;
            float height = worldCorners[2].y - worldCorners[0].y;
            // Corners 0 and 2 are bottom-left and top-right, so width and height are the unrotated
            // size. Swapping them lets the rotated image fill the same rectangle.
            img.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,width);
            img.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,height);
        }

        //webCamTextureをRawImageのテクスチャとして張り付ける
        img.texture = webCamTexture;

        //WebカメラをStartする
        webCamTexture.Play ();
    }

    //Use this for update
    void Update () {}

    public void StopWebCamera () {
        webCamTexture.Stop ();
    }
}
