/*
 * HWND__ and HDC__ each wrap one int; ControlState is internal and numbered 0 to 3 in declaration
 * order.
 */
namespace daltavik.Controls
{
    public struct HWND__
    {
        public int unused;
    }

    public struct HDC__
    {
        public int unused;
    }

    enum ControlState
    {
        Normal,
        Hover,
        Pressed,
        Focused
    }

    public enum ViewoMediaTypes
    {
        //正常的视频
        VIDEO_MEDIA_TYPE_NORMAL = 0,
        //静态画面视频
        VIDEO_MEDIA_TYPE_STATIC = 1,
        //Flush型视频
        VIDEO_MEDIA_TYPE_FLUSH = 2,
    }
}
