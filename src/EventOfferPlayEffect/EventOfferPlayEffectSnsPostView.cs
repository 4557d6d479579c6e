/*
 * Drives one post in a feed. SetData resets the counters and labels and hides the containers;
 * coroutines then fade in the whole post, its message and its picture, while ShowImmedialte jumps
 * straight to the shown state. The message text is held in a field until one of those reveals
 * writes it to the label. CountUpPoint animates the point label from the last value shown, and
 * ContentHeight exposes the main container's height so the parent view can stack posts.
 */
using UnityEngine;
using System.Collections;

namespace EventOfferPlayEffect
{    
    public class EventOfferPlayEffectSnsPostView : MonoBehaviour 
    {
        [SerializeField] private UITexture charaIcon;
        [SerializeField] private UITexture picture;
        [SerializeField] private UILabel charaNameLabel;
        [SerializeField] private UILabel dateLabel;
        [SerializeField] private UILabel messageLabel;
        [SerializeField] private UILabel pointLabel;
        [SerializeField] private UILabel replyLabel;
        
        [SerializeField, Header("Containers")] private UIWidget mainContainer;
        [SerializeField] private UIWidget charaContainer;
        [SerializeField] private UIWidget messageContainer;
        [SerializeField] private UIWidget replyContainer;
        [SerializeField] private UIWidget goodPointContainer;

        private string message;

        private int pointNum;
        private int currentPointNum;

        public int ContentHeight
        {
            get { return mainContainer.height; }
        }

        public void SetData(string name, string date, string message, string picturePath, string replyTargetName, bool showGoodPoint)
        {
            pointNum = 0;
            currentPointNum = 0;
            this.message = message;
            charaNameLabel.text = name;
            dateLabel.text = date;
            messageLabel.text = string.Empty;
            // Starts the label at 0 because both counters were just reset.
            pointLabel.text = currentPointNum.ToString();
            if (picturePath != null)
            {
                // With a null path no image is requested.
                SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(picture, picturePath, null, ImageLoader.SaveDirectoryType.PERSISTENT);   
            }            
            mainContainer.alpha = 0.002f;
            charaContainer.alpha = 1f;
            messageContainer.alpha = 0.002f;
            // The picture starts collapsed (Y scale 0) and nearly transparent;
            // ShowPictureAnimation scales it back to full size.
            picture.transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
            picture.alpha = 0.002f;

            if (string.IsNullOrEmpty(replyTargetName))
            {
                replyLabel.text = null;
                replyContainer.alpha = 0.002f;      // 完全に消すとscrollView設定計算が狂うので
                // Height 0 collapses the reply area when there is no reply target.
                replyContainer.height = 0;
            }
            else
            {
                replyLabel.text = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_effect_reply_message"), replyTargetName);
                replyContainer.alpha = 1f;
                replyContainer.height = 15;       // 説明文の高さ15とする
            }
            // Unlike the other hidden parts, the good-point area is made fully transparent (0)
            // when hidden.
            goodPointContainer.alpha = showGoodPoint ? 1.0f : 0.0f;
        }
        
        public void SetIcon(int cardId, bool evolved)
        {
            SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, charaIcon, cardId, evolved, null);            
        }
        
        public void SetIcon(string imagePath)
        {
            SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(charaIcon, imagePath, null, ImageLoader.SaveDirectoryType.PERSISTENT); 
        }

        public IEnumerator AppearAnimation()
        {
            // The fade lasts 0.2s but the coroutine waits only 0.1s, so a caller resumes while the
            // fade is still finishing.
            TweenAlpha.Begin(mainContainer.gameObject, 0.2f, 1.0f);
            yield return new WaitForSeconds(0.1f);
        }
        
        public IEnumerator ShowMessageAnimation()
        {
            // The stored message reaches the label only now, so the label stays empty until
            // revealed.
            messageLabel.text = message;
            TweenAlpha.Begin(messageContainer.gameObject, 0.3f, 1.0f);
            yield return new WaitForSeconds(0.3f);
        }

        public IEnumerator ShowPictureAnimation()
        {
            // Scale reaches full size in 0.12s while the fade runs 0.3s, the length of the wait.
            TweenScale.Begin(picture.gameObject, 0.12f, Vector3.one);
            TweenAlpha.Begin(picture.gameObject, 0.3f, 1.0f);
            yield return new WaitForSeconds(0.3f);
        }

        public void ShowImmedialte(bool showPictureFlag)
        {
            mainContainer.alpha = 1.0f;
            messageContainer.alpha = 1.0f;
            messageLabel.text = message;
            if (showPictureFlag)
            {
                picture.transform.localScale = Vector3.one;
                picture.alpha = 1.0f;
            }
            else
            {
                // Without a picture it is fully hidden (alpha 0, Y scale 0), not the 0.002 used in
                // SetData.
                picture.transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
                picture.alpha = 0.0f; 
            }
        }
        
        public IEnumerator CountUpPoint(int destPoint)
        {
            int countFrom = currentPointNum;
            int countTo = destPoint;
            int countUpFrame = 10;

            for (int i = 0; i < countUpFrame; ++i)
            {
                // Integer steps over 10 frames from the current value; for example 0 to 25 shows
                // 2, 5, 7, 10, 12, 15, 17, 20, 22, 25.
                currentPointNum = countFrom + (countTo - countFrom) * (i + 1) / countUpFrame;
                pointLabel.text = currentPointNum.ToString();
                yield return null;
            }

            // Setting the final value again leaves the label and the counter exactly at destPoint.
            pointLabel.text = destPoint.ToString();
            currentPointNum = destPoint;
        }
    }
}
