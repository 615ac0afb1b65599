/*
 * Records microphone audio into numbered WAV pieces in a new temporary folder, joins them into one
 * WAV, plays it back and uploads it through DMServiceWrapper. Record writes piece 0, each Pause
 * stops the WaveIn, and each Resume opens a new WaveIn and the next numbered piece, so one
 * recording is a run of files. Stop hides the Stop button before combining, and CombineRecordings
 * reads that visibility to tell a final stop from a pause. Button visibility and labels (Rerecord,
 * Resume, Pause) act as the state the click handlers branch on. Save uploads the combined file,
 * deletes it and closes without the close prompt.
 */
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Windows.Forms;

namespace DradeRel
{
    public class AudioRecorder : Form
    {
        private Button recordAudio;
        private Button playAudio;
        private Button stopRecording;
        private Button pauseRecording;
        private Label lblRecordDuration;
        private Label lblSoundVolume;
        private Label lblHardwareStatus;
        private TextBox txtRecordDuration;
        private TextBox txtSoundVolume;
        private TextBox txtHardwareStatus;
        private Button saveRecording;
        private Label lblFileName;
        private Label lblFileNameValue;
        private Button pauseResumePlayer;
        private Button stopPlayer;
        private Panel panel1;

        /// <summary>
        /// Current capture device; every Resume replaces it with a new instance, and its
        /// RecordingStopped event drives the pause and stop bookkeeping.
        /// </summary>
        private WaveIn recorder;
        /// <summary>
        /// Playback device for the combined file, created on each Play click and disposed when
        /// playback stops.
        /// </summary>
        private WaveOut player;
        /// <summary>
        /// Writer for the piece being recorded; RecorderOnDataAvailable drops data while it is
        /// null.
        /// </summary>
        private WaveFileWriter waveWriter;
        /// <summary>
        /// Number for the next piece file: once piece n is opened it holds n + 1.
        /// </summary>
        private int fileCounter = 0;
        /// <summary>
        /// Full path of the current piece after CreateNewDirectory or CreateNewFileForResume
        /// prefixes the folder, such as &lt;folder&gt;\1.wav for the second piece.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Accumulates recording time across pauses: Start continues, Stop halts, and Restart on
        /// rerecord resets it to zero.
        /// </summary>
        private Stopwatch duration;
        private NAudio.CoreAudioApi.MMDeviceEnumerator enumerator;
        /// <summary>
        /// Default capture endpoint, read only for its peak meter in RecorderOnDataAvailable.
        /// </summary>
        private NAudio.CoreAudioApi.MMDevice device;
        /// <summary>
        /// Folder for one recording's pieces, named Recording_ plus a new GUID under
        /// DocumentManager; it is deleted after combining or on rerecord.
        /// </summary>
        private string directoryName;

        /// <summary>
        /// Launch arguments; the getters below read keys param0 to param6, and a missing key makes
        /// the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> parameters;
        /// <summary>
        /// Path of the combined WAV that playback reads and Save uploads.
        /// </summary>
        private string outPutFileName;
        private string upTime;
        /// <summary>
        /// Shared status singleton whose methodStatus text is updated at each step.
        /// </summary>
        private ClientStatus statusobj;
        private ProxySetting _proxysettings;
        private DMServiceWrapper _DMWebService;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AudioRecorder));
            this.recordAudio = new System.Windows.Forms.Button();
            this.playAudio = new System.Windows.Forms.Button();
            this.stopRecording = new System.Windows.Forms.Button();
            this.pauseRecording = new System.Windows.Forms.Button();
            this.lblRecordDuration = new System.Windows.Forms.Label();
            this.lblSoundVolume = new System.Windows.Forms.Label();
            this.lblHardwareStatus = new System.Windows.Forms.Label();
            this.txtRecordDuration = new System.Windows.Forms.TextBox();
            this.txtSoundVolume = new System.Windows.Forms.TextBox();
            this.txtHardwareStatus = new System.Windows.Forms.TextBox();
            this.saveRecording = new System.Windows.Forms.Button();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblFileNameValue = new System.Windows.Forms.Label();
            this.pauseResumePlayer = new System.Windows.Forms.Button();
            this.stopPlayer = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // recordAudio
            // 
            this.recordAudio.Image = global::DradeRel.Properties.Resources.record_icon;
            this.recordAudio.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.recordAudio.Location = new System.Drawing.Point(14, 9);
            this.recordAudio.Name = "recordAudio";
            this.recordAudio.Size = new System.Drawing.Size(76, 33);
            this.recordAudio.TabIndex = 0;
            this.recordAudio.Text = "Record";
            this.recordAudio.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.recordAudio.UseVisualStyleBackColor = true;
            this.recordAudio.Click += new System.EventHandler(this.OnStartRecordingClick);
            // 
            // playAudio
            // 
            this.playAudio.Image = global::DradeRel.Properties.Resources.play;
            this.playAudio.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.playAudio.Location = new System.Drawing.Point(96, 9);
            this.playAudio.Name = "playAudio";
            this.playAudio.Size = new System.Drawing.Size(58, 33);
            this.playAudio.TabIndex = 1;
            this.playAudio.Text = "Play";
            this.playAudio.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.playAudio.UseVisualStyleBackColor = true;
            this.playAudio.Click += new System.EventHandler(this.OnPlayRecordingClick);
            // 
            // stopRecording
            // 
            this.stopRecording.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.stopRecording.Image = global::DradeRel.Properties.Resources.stop_icon;
            this.stopRecording.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stopRecording.Location = new System.Drawing.Point(96, 9);
            this.stopRecording.Name = "stopRecording";
            this.stopRecording.Size = new System.Drawing.Size(56, 33);
            this.stopRecording.TabIndex = 2;
            this.stopRecording.Text = "Stop";
            this.stopRecording.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.stopRecording.UseVisualStyleBackColor = true;
            this.stopRecording.Click += new System.EventHandler(this.OnStopRecordingClick);
            // 
            // pauseRecording
            // 
            this.pauseRecording.Image = global::DradeRel.Properties.Resources.pause_icon;
            this.pauseRecording.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pauseRecording.Location = new System.Drawing.Point(14, 9);
            this.pauseRecording.Name = "pauseRecording";
            this.pauseRecording.Size = new System.Drawing.Size(70, 33);
            this.pauseRecording.TabIndex = 3;
            this.pauseRecording.Text = "Pause";
            this.pauseRecording.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.pauseRecording.UseVisualStyleBackColor = true;
            this.pauseRecording.Click += new System.EventHandler(this.OnPauseRecordingClick);
            // 
            // lblRecordDuration
            // 
            this.lblRecordDuration.AutoSize = true;
            this.lblRecordDuration.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecordDuration.Location = new System.Drawing.Point(12, 63);
            this.lblRecordDuration.Name = "lblRecordDuration";
            this.lblRecordDuration.Size = new System.Drawing.Size(104, 17);
            this.lblRecordDuration.TabIndex = 5;
            this.lblRecordDuration.Text = "Record Duration";
            // 
            // lblSoundVolume
            // 
            this.lblSoundVolume.AutoSize = true;
            this.lblSoundVolume.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSoundVolume.Location = new System.Drawing.Point(12, 126);
            this.lblSoundVolume.Name = "lblSoundVolume";
            this.lblSoundVolume.Size = new System.Drawing.Size(92, 17);
            this.lblSoundVolume.TabIndex = 6;
            this.lblSoundVolume.Text = "Sound Volume";
            // 
            // lblHardwareStatus
            // 
            this.lblHardwareStatus.AutoSize = true;
            this.lblHardwareStatus.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHardwareStatus.Location = new System.Drawing.Point(12, 194);
            this.lblHardwareStatus.Name = "lblHardwareStatus";
            this.lblHardwareStatus.Size = new System.Drawing.Size(104, 17);
            this.lblHardwareStatus.TabIndex = 7;
            this.lblHardwareStatus.Text = "Hardware Status";
            // 
            // txtRecordDuration
            // 
            this.txtRecordDuration.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRecordDuration.Location = new System.Drawing.Point(16, 86);
            this.txtRecordDuration.Name = "txtRecordDuration";
            this.txtRecordDuration.ReadOnly = true;
            this.txtRecordDuration.Size = new System.Drawing.Size(304, 25);
            this.txtRecordDuration.TabIndex = 9;
            // 
            // txtSoundVolume
            // 
            this.txtSoundVolume.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSoundVolume.Location = new System.Drawing.Point(16, 149);
            this.txtSoundVolume.Name = "txtSoundVolume";
            this.txtSoundVolume.ReadOnly = true;
            this.txtSoundVolume.Size = new System.Drawing.Size(304, 25);
            this.txtSoundVolume.TabIndex = 10;
            // 
            // txtHardwareStatus
            // 
            this.txtHardwareStatus.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtHardwareStatus.Location = new System.Drawing.Point(16, 217);
            this.txtHardwareStatus.Name = "txtHardwareStatus";
            this.txtHardwareStatus.ReadOnly = true;
            this.txtHardwareStatus.Size = new System.Drawing.Size(304, 25);
            this.txtHardwareStatus.TabIndex = 11;
            // 
            // saveRecording
            // 
            this.saveRecording.Image = global::DradeRel.Properties.Resources.Accept;
            this.saveRecording.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveRecording.Location = new System.Drawing.Point(160, 9);
            this.saveRecording.Name = "saveRecording";
            this.saveRecording.Size = new System.Drawing.Size(61, 33);
            this.saveRecording.TabIndex = 12;
            this.saveRecording.Text = "Save";
            this.saveRecording.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.saveRecording.UseVisualStyleBackColor = true;
            this.saveRecording.Click += new System.EventHandler(this.saveRecording_Click);
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileName.Location = new System.Drawing.Point(13, 271);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(66, 17);
            this.lblFileName.TabIndex = 13;
            this.lblFileName.Text = "Filename :";
            // 
            // lblFileNameValue
            // 
            this.lblFileNameValue.AutoSize = true;
            this.lblFileNameValue.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileNameValue.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblFileNameValue.Location = new System.Drawing.Point(13, 306);
            this.lblFileNameValue.Name = "lblFileNameValue";
            this.lblFileNameValue.Size = new System.Drawing.Size(26, 17);
            this.lblFileNameValue.TabIndex = 14;
            this.lblFileNameValue.Text = "sdf";
            // 
            // pauseResumePlayer
            // 
            this.pauseResumePlayer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pauseResumePlayer.Image = global::DradeRel.Properties.Resources.pause_icon;
            this.pauseResumePlayer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pauseResumePlayer.Location = new System.Drawing.Point(16, 9);
            this.pauseResumePlayer.Name = "pauseResumePlayer";
            this.pauseResumePlayer.Size = new System.Drawing.Size(70, 33);
            this.pauseResumePlayer.TabIndex = 15;
            this.pauseResumePlayer.Text = "Pause";
            this.pauseResumePlayer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.pauseResumePlayer.UseVisualStyleBackColor = true;
            this.pauseResumePlayer.Click += new System.EventHandler(this.onPauseResumeAudio);
            // 
            // stopPlayer
            // 
            this.stopPlayer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.stopPlayer.Image = global::DradeRel.Properties.Resources.stop_icon;
            this.stopPlayer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stopPlayer.Location = new System.Drawing.Point(96, 9);
            this.stopPlayer.Name = "stopPlayer";
            this.stopPlayer.Size = new System.Drawing.Size(56, 33);
            this.stopPlayer.TabIndex = 16;
            this.stopPlayer.Text = "Stop";
            this.stopPlayer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.stopPlayer.UseVisualStyleBackColor = true;
            this.stopPlayer.Click += new System.EventHandler(this.onStopAudio);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.pauseResumePlayer);
            this.panel1.Controls.Add(this.stopPlayer);
            this.panel1.Controls.Add(this.recordAudio);
            this.panel1.Controls.Add(this.stopRecording);
            this.panel1.Controls.Add(this.pauseRecording);
            this.panel1.Controls.Add(this.saveRecording);
            this.panel1.Controls.Add(this.playAudio);
            this.panel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(-2, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(372, 45);
            this.panel1.TabIndex = 17;
            // 
            // AudioRecorder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(370, 397);
            this.Controls.Add(this.lblFileNameValue);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.txtHardwareStatus);
            this.Controls.Add(this.txtSoundVolume);
            this.Controls.Add(this.txtRecordDuration);
            this.Controls.Add(this.lblHardwareStatus);
            this.Controls.Add(this.lblSoundVolume);
            this.Controls.Add(this.lblRecordDuration);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(386, 436);
            this.MinimumSize = new System.Drawing.Size(386, 436);
            this.Name = "AudioRecorder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AudioRecorder";
            this.Load += new System.EventHandler(this.AudioRecorderOnLoad);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        /// <summary>
        /// A failure anywhere in this body is written to the error log and not rethrown, so
        /// construction still completes and later steps may meet fields left unset.
        /// </summary>
        public AudioRecorder(Dictionary<string, string> parameters)
        {
            try
            {
                _proxysettings = new ProxySetting();
                InitializeComponent();
                this.parameters = parameters;
                // Asks before a user close; saveRecording_Click detaches this handler before it
                // closes the form.
                FormClosing += Form1_FormClosing;
                statusobj = ClientStatus.Instance;
                statusobj.methodStatus = "Recorder Launched";
                upTime = DateTime.Now.ToString();
                _DMWebService = new DMServiceWrapper();
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Launching Audio Recorder", ex.Message);
            }

        }

        /// <summary>
        /// Switches to the recording layout: only Pause and Stop show, placed where Record and Play
        /// sit.
        /// </summary>
        private void ShowButtons()
        {
            pauseRecording.Visible = true;
            stopRecording.Visible = true;
            playAudio.Visible = false;
            recordAudio.Visible = false;
            saveRecording.Visible = false;
        }

        private void AudioRecorderOnLoad(object sender, System.EventArgs e)
        {
            enumerator = new NAudio.CoreAudioApi.MMDeviceEnumerator();
            // This endpoint feeds only the volume meter; capture itself goes through WaveIn.
            device = enumerator.GetDefaultAudioEndpoint(NAudio.CoreAudioApi.DataFlow.Capture, NAudio.CoreAudioApi.Role.Multimedia);
            pauseRecording.Visible = false;
            playAudio.Visible = false;
            saveRecording.Visible = false;
            stopRecording.Visible = false;
            pauseResumePlayer.Visible = false;
            stopPlayer.Visible = false;
            // The bare piece name must be set before CreateNewDirectory, which prepends the folder
            // to it; fileName becomes <folder>\0.wav and fileCounter becomes 1.
            fileName = fileCounter.ToString() + ".wav";
            fileCounter++;
            // The combined file sits directly under DocumentManager, outside the piece folder, so
            // deleting that folder after combining leaves it in place; its name is a 14-digit
            // local timestamp.
            outPutFileName = _proxysettings.GetLocalPath() + "\\DocumentManager\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".wav";
            lblFileNameValue.Text = DateTime.Now.ToString("yyyyMMddHHmmss") + ".mp3";
            CreateNewDirectory();
            duration = new Stopwatch();
        }

        private void OnPlayRecordingClick(object sender, EventArgs e)
        {
            pauseRecording.Visible = false;
            stopRecording.Visible = false;
            playAudio.Visible = false;
            recordAudio.Visible = false;
            saveRecording.Visible = false;
            pauseResumePlayer.Visible = true;
            stopPlayer.Visible = true;
            pauseResumePlayer.Text = "Pause";
            // Playback reads the combined file, so Play is offered only after a stop or a finished
            // playback.
            WaveStream file = new WaveFileReader(outPutFileName);
            WaveChannel32 stream = new WaveChannel32(file);
            // Without zero padding the stream ends at the end of the file, so the player stops by
            // itself and raises PlaybackStopped.
            stream.PadWithZeroes = false;
            player = new WaveOut();
            player.Init(stream);
            player.PlaybackStopped += onPlayBackStopped;
            // A second handler disposes the stream chain, closing the file reader, however
            // playback ends.
            player.PlaybackStopped += (s, args) => stream.Dispose();
            player.Play();
        }

        /// <summary>
        /// Runs at the natural end of playback and after onStopAudio, restoring the stopped layout
        /// with Rerecord, Play and Save and then releasing the player.
        /// </summary>
        private void onPlayBackStopped(object sender, StoppedEventArgs e)
        {
            pauseResumePlayer.Visible = false;
            stopPlayer.Visible = false;
            playAudio.Visible = true;
            saveRecording.Visible = true;
            recordAudio.Text = "Rerecord";
            recordAudio.Visible = true;
            player.Dispose();
        }

        private void saveRecording_Click(object sender, EventArgs e)
        {
            try
            {
                statusobj.methodStatus = "Saving File";
                // ReadFileFromSystem gets the full output path and reads exactly that file.
                byte[] fileBytes = ReadFileFromSystem(outPutFileName);
                // Arguments are drawn from param1 to param6, then param0, an encoded UTC
                // timestamp, the file bytes and the local path.
                _DMWebService.ThrowFileToDMWebService(GetServerName(), GetDBName(), GetImageDBName(), GetPracticeId(), GetUserId(), GetDocumentId(),
                    GetServiceBaseURL(), GetCurrentDateTime(), fileBytes, outPutFileName);
                // The local file is removed only after the upload call returns; if it throws, the
                // catch keeps the file and records the message in the status and the error log.
                File.Delete(outPutFileName);
                statusobj.methodStatus = "Uploading Complete";
            }
            catch (Exception ee)
            {
                statusobj.methodStatus = "Error in Uploading: " + ee.Message;
                ClientStatus.UpdateErrorLog("Error in Uploading", ee.Message);
            }
            // The close prompt is detached so this close goes through without asking, whether the
            // upload succeeded or not.
            FormClosing -= Form1_FormClosing;
            Close();
        }

        /// <summary>
        /// Needs fileName to hold a bare piece name such as 0.wav, since the new folder path is
        /// prepended to it.
        /// </summary>
        private void CreateNewDirectory()
        {
            Guid folderGuid = Guid.NewGuid();
            string folderName = "Recording_" + folderGuid.ToString();
            directoryName = _proxysettings.GetLocalPath() + "\\DocumentManager\\" + folderName;
            fileName = directoryName + "\\" + fileName;
            Directory.CreateDirectory(directoryName);
        }

        /// <summary>
        /// Captures at 8 kHz, 16-bit mono (16,000 bytes per second) into fileName and shows the
        /// recording layout; the writer exists before StartRecording, so data blocks from the start
        /// are written.
        /// </summary>
        private void StartRecording()
        {
            statusobj.methodStatus = "Recording Started";
            ShowButtons();
            recorder = new WaveIn();
            recorder.WaveFormat = new WaveFormat(8000, 16, 1);
            recorder.DataAvailable += new EventHandler<WaveInEventArgs>(RecorderOnDataAvailable);
            recorder.RecordingStopped += new EventHandler<StoppedEventArgs>(RecordingStopped);
            int deviceCount = WaveIn.DeviceCount;
            waveWriter = new WaveFileWriter(fileName, recorder.WaveFormat);
            recorder.StartRecording();
            txtHardwareStatus.Text = "Opened";
        }
        private void OnStartRecordingClick(object sender, EventArgs e)
        {
            // After a stop or a playback the label reads Rerecord, and only then is the current
            // recording discarded, after confirmation.
            if (recordAudio.Text == "Rerecord")
            {
                DialogResult result = MessageBox.Show("Rerecording will discard current recording." +
                "Do you wish to continue?", "Alert", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    pauseRecording.Text = "Pause";
                    // Old pieces are deleted and numbering restarts at 0 in a new folder;
                    // outPutFileName is unchanged, so the next stop writes the combined file to
                    // the same path.
                    DeleteDirectory();
                    fileCounter = 0;
                    fileName = fileCounter.ToString() + ".wav";
                    fileCounter++;
                    CreateNewDirectory();
                    StartRecording();
                    duration.Restart();
                }
            }
            else
            {
                StartRecording();
                duration.Start();
            }
        }

        private void OnPauseRecordingClick(object sender, EventArgs e)
        {
            PauseRecording();
        }

        private void PauseRecording()
        {
            // Resume opens a new WaveIn and the next piece file before capture starts, so each
            // stretch between pauses lands in its own numbered file.
            if ("Resume".Equals(pauseRecording.Text))
            {
                pauseRecording.Text = "Pause";
                txtHardwareStatus.Text = "Opened";
                CreateNewFileForResume();
                recorder.StartRecording();
                duration.Start();
            }
            else
            {
                // Pausing only requests the stop; the button stays disabled until RecordingStopped
                // reaches CombineRecordings, which relabels it Resume and enables it again.
                pauseRecording.Enabled = false;
                recorder.StopRecording();
            }
        }

        private void OnStopRecordingClick(object sender, EventArgs e)
        {
            statusobj.methodStatus = "Recorder Stopped";
            pauseRecording.Visible = false;
            // Hiding Stop here tells CombineRecordings, both below and in the RecordingStopped
            // event, that this is a final stop and not a pause.
            stopRecording.Visible = false;
            playAudio.Visible = true;
            recordAudio.Visible = true;
            saveRecording.Visible = true;
            StopRecordingAndMakeFile();
            CombineRecordings();
            recordAudio.Text = "Rerecord";
            txtHardwareStatus.Text = "Closed";
        }

        /// <summary>
        /// Raised after each StopRecording request on Pause or Stop; if a Stop click has already
        /// removed the folder, the search finds no pieces and Concatenate writes nothing.
        /// </summary>
        private void RecordingStopped(object sender, StoppedEventArgs e)
        {
            StopRecordingAndMakeFile();
            CombineRecordings();
        }

        private void RecorderOnDataAvailable(object sender, WaveInEventArgs waveInEventArgs)
        {
            if (waveWriter == null) return;
            // Only the first BytesRecorded bytes of the buffer hold audio; flushing after each
            // block keeps the piece file current on disk.
            waveWriter.Write(waveInEventArgs.Buffer, 0, waveInEventArgs.BytesRecorded);
            waveWriter.Flush();
            // Whole seconds by integer division: 2,500 ms shows 2.
            txtRecordDuration.Text = (duration.ElapsedMilliseconds / 1000).ToString();
            // Peak level from 0 to 1 scaled to a percentage and rounded up: 0.423 shows 43.
            txtSoundVolume.Text = Math.Ceiling(device.AudioMeterInformation.MasterPeakValue * 100).ToString();

        }


        private void DeleteDirectory()
        {
            // A recursive delete removes the folder with every piece in it; a missing folder is
            // skipped.
            if (Directory.Exists(directoryName))
                Directory.Delete(directoryName, true);
        }

        /// <summary>
        /// Prepares the capture device and writer for the next piece without starting capture,
        /// which PauseRecording does next. With fileCounter at 1 it opens &lt;folder&gt;\1.wav and
        /// leaves the counter at 2.
        /// </summary>
        private void CreateNewFileForResume()
        {
            recorder = new WaveIn();
            recorder.WaveFormat = new WaveFormat(8000, 16, 1);
            recorder.DataAvailable += new EventHandler<WaveInEventArgs>(RecorderOnDataAvailable);
            recorder.RecordingStopped += new EventHandler<StoppedEventArgs>(RecordingStopped);
            int deviceCount = WaveIn.DeviceCount;
            fileName = fileCounter.ToString() + ".wav";
            fileCounter++;
            fileName = directoryName + "\\" + fileName;
            waveWriter = new WaveFileWriter(fileName, recorder.WaveFormat);
        }
        private void StopRecordingAndMakeFile()
        {
            // Stopping the stopwatch here keeps paused time out of the shown duration.
            duration.Stop();
            recorder.StopRecording();
            waveWriter.Dispose();
            waveWriter.Close();
        }

        private void CombineRecordings()
        {
            // Stop still visible means a pause: the pieces stay and Pause turns into Resume. Stop
            // hidden means a final stop: the pieces are joined into outPutFileName and the folder
            // is deleted.
            if (!stopRecording.Visible)
            {
                List<string> files = SearchFilesInDirectory(directoryName);
                Concatenate(outPutFileName, files);
                DeleteDirectory();
            }
            else
            {
                pauseRecording.Text = "Resume";
                pauseRecording.Enabled = true;
                txtHardwareStatus.Text = "Closed";
            }
        }

        private List<string> SearchFilesInDirectory(string searchPath)
        {
            var files = new List<string>();
            // A missing or empty folder yields an empty list; every file name in it must parse as
            // an integer, or int.Parse throws.
            if (Directory.Exists(searchPath) && Directory.GetFiles(searchPath).Length > 0)
            {
                // By piece number (0.wav, 1.wav, ... 10.wav), the order they were recorded in.
                foreach (string fileName in Directory.GetFiles(searchPath).OrderBy(f => int.Parse(Path.GetFileNameWithoutExtension(f))))
                {
                    files.Add(fileName);
                }
            }
            return files;
        }
        /// <summary>
        /// Copies the audio of each source, in list order, into one new WAV whose format comes from
        /// the first source; a later source with any other format raises InvalidOperationException.
        /// An empty list writes nothing and leaves an existing output file alone.
        /// </summary>
        public void Concatenate(string outputFile, List<string> sourceFiles)
        {
            if (sourceFiles.Count > 0)
            {
                // Data moves in 1,024-byte chunks; one second at 8 kHz 16-bit mono (16,000 bytes)
                // takes about 16 reads.
                byte[] buffer = new byte[1024];
                WaveFileWriter writer = null;
                try
                {
                    foreach (string sourceFile in sourceFiles)
                    {
                        WaveFileReader reader = new WaveFileReader(sourceFile);
                        try
                        {
                            if (writer == null)
                            {
                                // first time in create new Writer
                                writer = new WaveFileWriter(outputFile, reader.WaveFormat);

                            }
                            else
                            {
                                if (!reader.WaveFormat.Equals(writer.WaveFormat))
                                {
                                    throw new InvalidOperationException("Can't concatenate WAV Files that don't share the same format");
                                }
                            }

                            int read;
                            while ((read = reader.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                writer.WriteData(buffer, 0, read);
                            }
                        }
                        finally
                        {
                            if (reader != null)
                            {
                                reader.Dispose();
                            }
                        }
                    }
                }
                finally
                {
                    // Each reader is disposed even when a mismatch throws, and disposing the
                    // writer here completes the output file.
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
                }

            }
        }

        private void onPauseResumeAudio(object sender, EventArgs e)
        {
            // The button label decides the action, compared case-insensitively.
            if (pauseResumePlayer.Text.ToLower().Equals("pause"))
            {
                pauseResumePlayer.Text = "Resume";
                player.Pause();
            }
            else
            {
                pauseResumePlayer.Text = "Pause";
                player.Resume();
            }
        }

        private void onStopAudio(object sender, EventArgs e)
        {
            // Stopping raises PlaybackStopped, whose handler restores the layout and disposes the
            // player.
            player.Stop();
        }

        /// <summary>
        /// Loads the whole file at the given path into memory.
        /// </summary>
        public byte[] ReadFileFromSystem(string fileName)
        {
            string filePath = _proxysettings.GetLocalPath() + "\\DocumentManager\\" + fileName;
            byte[] fileBytes = System.IO.File.ReadAllBytes(fileName);
            return fileBytes;
        }
        private string GetDocumentId()
        {
            return parameters["param6"];
        }

        private string GetUserId()
        {
            return parameters["param5"];
        }

        private string GetPracticeId()
        {
            return parameters["param4"];
        }

        private string GetImageDBName()
        {
            return parameters["param3"];
        }

        private string GetDBName()
        {
            return parameters["param2"];
        }
        private string GetServerName()
        {
            return parameters["param1"];
        }
        private string GetServiceBaseURL()
        {
            return parameters["param0"];
        }

        /// <summary>
        /// Current UTC time as text in the current culture's format, passed through EnCrypt.
        /// </summary>
        private string GetCurrentDateTime()
        {
            return EnCrypt(DateTime.UtcNow.ToString());
        }

        /// <summary>
        /// XORs each character with a key stream built from growing key prefixes and writes each
        /// result as uppercase hex. Prefix lengths start at 0, or at 1 when the text has at most
        /// two characters, so a one-character input still gets a one-character stream.
        /// </summary>
        public string EnCrypt(string textData)
        {
            char keyChar, textChar;
            string keyStream = "";
            string key = "MinoNia";
            string result = "";
            int keyLength = 0;
            if (!(textData.Length > 2)) keyLength = 1;

            // One prefix is appended per input character with lengths 0, 1, 2 and onward; a
            // 3-character input gets 0 + 1 + 2 = 3 stream characters.
            for (int i = 0; i < textData.Length; i++)
            {
                keyStream += key.Substring(0, keyLength);
                keyLength++;
                // Once the full key has been appended, the prefix length wraps back to 0.
                if (keyLength > key.Length) keyLength = 0;
            }
            for (int i = 0; i < textData.Length; i++)
            {
                // Character i of the text is paired with character i of the stream.
                keyChar = Convert.ToChar(keyStream.Substring(i, 1));
                textChar = Convert.ToChar(textData.Substring(i, 1));
                int xor = keyChar ^ textChar;
                // A XOR of 0x0A becomes 0A; values of 256 or more give more than two digits.
                string hex = xor.ToString("X");
                if (hex.Length == 1)
                {
                    hex = "0" + hex;
                }
                result += hex;
            }
            return result;
        }


        private void Form1_FormClosing(object sender,
                                       FormClosingEventArgs e)

        {
            // Only a user-started close asks: No cancels it, Yes lets it close and records
            // Recording Cancelled, and closes from code or the system pass without a prompt.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                DialogResult dialogResult = MessageBox.Show("Are you sure you want to close?", "Warning", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                    e.Cancel = false;
                    statusobj.methodStatus = "Recording Cancelled";
                }
                else if (dialogResult == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
