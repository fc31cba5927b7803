namespace MelleVik
{
    partial class MED16Form
    {
    public MED16Form()
    {
        KyuusiTyuu = 0;
        acquisition = new AcquisitionNI();
        Tatiagari = 1;
        Paint16ChFirst = 1;
        PaintSelectChFirst = 1;
        PaintSelectFreqChFirst = 1;
        lastx = new float[16];
        lasty = new float[16];
        x = new float[16];
        y = new float[16];
        DelayValue = 0;
        rectf = 0;
        YohakuY = 50f;
        YohakuT = 40f;
        YohakuYRaw = 60f;
        YohakuTRaw = 60f;
        yokoidouRaw = 24f;
        tateidouRaw = 2f;
        YohakuTStim = 40f;
        yokoidou = 30f;
        tateidou = -8f;
        tateidouPlus = 27f;
        yPThreshAry = new float[16];
        yMThreshAry = new float[16];
        PostAry = new float[16];
        EPThreshAry1 = new float[16];
        EPThreshAry2 = new float[16];
        Step1PP = new PulseParameters();
        Step2PP = new PulseParameters();
        StepMPP = new PulseParameters();
        sizechange = 0;
        readerActive = 0;
        ReplayMode = 0;
        panelReplayFront = 0;
        Mode = 0;
        DragOK = 0;
        stimStop = 0;
        pointerinfo = new PointerInformation();
        freqyMax = 0f;
        freqyMin = 0f;
        freqxMax = 0f;
        freqxMin = 0f;
        epyMax = 0f;
        epyMin = 0f;
        epxMax = 0f;
        epxMin = 0f;
        isiyMax = 0f;
        isiyMin = 0f;
        isixMax = 0f;
        isixMin = 0f;
        pulseStep1F1 = 0f;
        pulseStep2F1 = 0f;
        pulseStep1F2 = 0f;
        pulseStep2F2 = 0f;
        Rf = 5;
        Xcur = 0;
        Ycur = 0;
        ACaryrep = new byte[64];
        ACSelectaryrep = new byte[64];
        buttonsrep = new System.Windows.Forms.Button[16];
        buttonsstep1 = new System.Windows.Forms.Button[16];
        buttonsstep2 = new System.Windows.Forms.Button[16];
        buttonsstepMNL = new System.Windows.Forms.Button[16];
        IntervalTime = 0f;
        BackColor1 = System.Drawing.Color.FromArgb(255, 255, 255);
        LineColor1 = System.Drawing.Color.FromArgb(0, 0, 0);
        GridColor1 = System.Drawing.Color.FromArgb(0, 0, 0);
        BackColor16 = System.Drawing.Color.FromArgb(255, 255, 255);
        LineColor16 = System.Drawing.Color.FromArgb(0, 0, 0);
        GridColor16 = System.Drawing.Color.FromArgb(0, 0, 0);
        ChColor16 = System.Drawing.Color.FromArgb(0, 0, 0);
        BackColorStim = System.Drawing.Color.FromArgb(255, 255, 255);
        LineColorStim = System.Drawing.Color.FromArgb(0, 0, 0);
        HighLightColorStim = System.Drawing.Color.FromArgb(255, 0, 0);
        opacityButton = 10;
        ButtonForeColor = System.Drawing.Color.FromArgb(255, 90, 90, 90);
        ButtonForeColorSele = System.Drawing.Color.FromArgb(255, 255, 255, 255);
        ButtonBackColor = System.Drawing.Color.FromArgb(255, 255, 255, 255);
        ButtonBackColorSele = System.Drawing.Color.FromArgb(255, 90, 90, 90);
        ButtonForeColorAlpha = System.Drawing.Color.FromArgb(opacityButton, 90, 90, 90);
        ButtonForeColorSeleAlpha = System.Drawing.Color.FromArgb(opacityButton, 255, 255, 255);
        ButtonBackColorAlpha = System.Drawing.Color.FromArgb(opacityButton, 255, 255, 255);
        ButtonBackColorSeleAlpha = System.Drawing.Color.FromArgb(opacityButton, 90, 90, 90);
        ButtonForeColorP = System.Drawing.Color.FromArgb(255, 90, 90, 90);
        ButtonBackColorP = System.Drawing.Color.FromArgb(255, 255, 255, 255);
        ButtonForeColorAlphaP = System.Drawing.Color.FromArgb(opacityButton, 90, 90, 90);
        ButtonBackColorAlphaP = System.Drawing.Color.FromArgb(opacityButton, 255, 255, 255);
        ButtonForeColorR = System.Drawing.Color.FromArgb(255, 255, 0, 0);
        ButtonBackColorR = System.Drawing.Color.FromArgb(255, 255, 255, 255);
        ButtonForeColorAlphaR = System.Drawing.Color.FromArgb(opacityButton, 255, 0, 0);
        ButtonBackColorAlphaR = System.Drawing.Color.FromArgb(opacityButton, 255, 255, 255);
        StimTextClickBackColor = System.Drawing.Color.FromArgb(234, 145, 152);
        StimTextEnterBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
        HeightTimeLine = 0f;
        WidthTimeLine = 0f;
        HeightPicture = 0f;
        WidthPicture = 0f;
        PaintTatiagari = 1;
        fontscale = "Microsoft Sans Serif";
        fonttitle = "Verdana";
        hyouziStep = 1;
        UIType = "C";
        RawUpYUnit = "μV";
        RawUpYScale = 1000;
        EpYUnit = "μV";
        EpYScale = 1000;
        EpXUnit = "sec";
        EpXScale = 1000;
        EasySettingPreName = "Custom";
        saveEasySettingsEp_baseline = new SaveEasySettings();
        saveEasySettingsEp_culture = new SaveEasySettings();
        saveEasySettingsEp_IOcurve = new SaveEasySettings();
        saveEasySettingsERP = new SaveEasySettings();
        saveEasySettingsLTP_HFS = new SaveEasySettings();
        saveEasySettingsLTP_TBS = new SaveEasySettings();
        saveEasySettingsSpontaneous = new SaveEasySettings();
        saveEasySettingsStraightPacing = new SaveEasySettings();
        StimOnOff = 0;
        selectCh = 0;
        LPF = 1;
        HPF = 1;
        preSeleCh = -1;
        isSetThresholdSyoki = false;
        bool initialized = false;
        try
        {
            InitializeComponent();
            initialized = true;
        }
        finally
        {
            if (!initialized)
            {
                base.Dispose(true);
            }
        }
        }private void act() {
    System.ComponentModel.IContainer container = components;
    if (container != null)
    {
        container.Dispose();
    }
    System.GC.KeepAlive(this);
       }

      }
    }
