using UnityEngine;
using UnityEngine.Video;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 비디오형 로딩 가이드 컴포넌트
    /// </summary>
    public class UILoadingTipGuideVideo : UILoadingTipGuideComponent
    {
        /// <summary>
        /// 비디오 플레이어
        /// </summary>
        [SerializeField]
        private VideoPlayer videoPlayer;

        /// <summary>
        /// 비디오 사운드
        /// </summary>
        [SerializeField]
        private AudioSource videoSound;

        /// <summary>
        /// 비디오 전용 카메라
        /// </summary>
        [SerializeField]
        private Camera videoCamera;


        /// <summary>
        /// 비디오 url
        /// </summary>
        [SerializeField()]
        [Space(10.0f)]
        private string url = string.Empty;

        /// <summary>
        /// 뮤트하기 전 오디오 볼륨
        /// </summary>
        private float savedSoundVolume;

        /// <summary>
        /// 뮤트 상태 여부
        /// </summary>
        private bool isMuted;


        /// <summary>
        /// 정지
        /// </summary>
        public override void Stop()
        {
            // Stopping also mutes the sound and remembers the volume, so a later Play can restore
            // it; while already muted the remembered level is kept.
            if (this.videoPlayer != null && this.videoPlayer.isPlaying == true)
            {
                this.videoPlayer.Stop();
            }

            if (this.videoSound != null)
            {
                if (this.isMuted == false)
                {
                    this.savedSoundVolume = this.Volume;
                }
                this.Volume = 0.0f;
                this.isMuted = true;
            }
        }
        /// <summary>
        /// 재생
        /// </summary>
        public override void Play()
        {
            // Play only starts a player that is not already running, so repeated calls do not
            // restart the video.
            if (this.videoPlayer != null && this.videoPlayer.isPlaying == false)
            {
                this.videoPlayer.Play();
            }

            if (this.videoSound != null)
            {
                // Restores the level saved by Stop or OnDisable; before either has run, this is
                // the volume read in Awake.
                this.Volume = this.savedSoundVolume;
                this.isMuted = false;
            }
        }
        /// <summary>
        /// 일시정지
        /// </summary>
        public override void Pause()
        {
            // Pause leaves the volume unchanged, unlike Stop.
            if (this.videoPlayer != null && this.videoPlayer.isPlaying == true)
            {
                this.videoPlayer.Pause();
            }
        }


        /// <summary>
        /// 볼륨
        /// </summary>
        public float Volume
        {
            get
            {
                // With no audio source the volume reads as 0 and writes are ignored.
                return this.videoSound != null ? this.videoSound.volume : 0.0f;
            }
            set
            {                
                if (this.videoSound != null)
                {
                    this.videoSound.volume = value;
                }
            }
        }


        /// <summary>
        /// 초기화
        /// </summary>
        private void Awake()
        {
            if (this.videoPlayer != null)
            {                
                // Captures the starting volume only when a video player is assigned; otherwise the
                // saved level stays 0 and OnEnable would set the sound to 0.
                this.savedSoundVolume = this.Volume;
            }
        }
        /// <summary>
        /// 시작
        /// </summary>
        private void Start()
        {
            this.Play();
        }
        /// <summary>
        /// 활성화
        /// </summary>
        private void OnEnable()
        {
            // Undoes the mute applied by OnDisable when the object is shown again.
            if (this.videoSound != null)
            {
                this.Volume = this.savedSoundVolume;
                this.isMuted = false;
            }
        }
        /// <summary>
        /// 비활성화
        /// </summary>
        private void OnDisable()
        {
            if (this.videoSound != null)
            {
                // Saves then mutes, the same order as Stop, so enable and disable pair up as
                // restore and mute.
                if (this.isMuted == false)
                {
                    this.savedSoundVolume = this.Volume;
                }
                this.Volume = 0.0f;
                this.isMuted = true;
            }
        }
    }
}
