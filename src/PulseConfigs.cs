namespace MelleVik
{
    /// <summary>
    /// パルスのパラメータの文字列を代入するクラス
    /// </summary>
    public class PulseConfigs
    {
        /// <summary>
        /// パルスタイプ
        /// </summary>
        public string Pulsetype;
        /// <summary>
        /// パルス幅
        /// </summary>
        public string Duration;
        /// <summary>
        /// 強さ
        /// </summary>
        public string Intensity;
        /// <summary>
        /// パルス前時間
        /// </summary>
        public string Pre;
        /// <summary>
        /// パルス後時間
        /// </summary>
        public string Post;


        /// <summary>
        /// 文字列を代入
        /// </summary>
        /// <param name="pulsetype">パルスタイプ</param>
        /// <param name="duration">パルス幅</param>
        /// <param name="intensity">強さ</param>
        /// <param name="pre">パルス前時間</param>
        /// <param name="post">パルス後時間</param>
        public void setParameter(string pulsetype, string duration,
                                string intensity, string pre, string post)
        {
            // Every value is stored as an unparsed string and copied as given, including null.
            Pulsetype = pulsetype;
            Duration = duration;
            Intensity = intensity;
           
            Pre = pre;
            Post = post;
        }
    }
}
