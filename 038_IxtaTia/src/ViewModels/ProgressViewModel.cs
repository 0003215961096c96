/*
 * Feeds the progress page from bootstrapper engine callbacks. The constructor subscribes to
 * execute, progress and cache events, plus the model's scheduled-action change. Every engine
 * handler locks this instance, so their property updates never interleave. Every engine handler
 * except CacheComplete answers the engine with Result.Cancel once the model reports it is
 * cancelling, otherwise Result.Ok, so a cancel reaches the engine at its next callback. Title and
 * description are re-chosen from ScheduledAction whenever it changes.
 */
using IxtaTia.Models;
using IxtaTia.Navigation;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

using System;

namespace IxtaTia.ViewModels
{
    internal class ProgressViewModel : NavigationModelBase
    {
        /// <summary>
        /// Percentages as the engine reports them; the setters raise a change only when the value
        /// differs, so repeated identical reports cause no rebinding.
        /// </summary>
        private int _packageProgress;
        private int _boundleProgress;
        private string _message;
        private string _progressText = string.Empty;

        public ProgressViewModel(NavigationEngine navigationEngine, BootstrapperModel bootstrapperModel) : base(navigationEngine, bootstrapperModel)
        {
            // Subscribed at construction, so the page receives engine events from creation on,
            // whether or not it is shown yet.
            _bootstrapperModel.Bootstrapper.ExecuteMsiMessage += new EventHandler<ExecuteMsiMessageEventArgs>(ExecuteMsiMessage);
            _bootstrapperModel.Bootstrapper.ExecuteProgress += new EventHandler<ExecuteProgressEventArgs>(ExecuteProgress);
            _bootstrapperModel.Bootstrapper.Progress += new EventHandler<ProgressEventArgs>(UpdateProgress);
            _bootstrapperModel.Bootstrapper.CacheAcquireProgress += new EventHandler<CacheAcquireProgressEventArgs>(CacheAcquireProgress);
            _bootstrapperModel.Bootstrapper.CacheAcquireBegin += new EventHandler<CacheAcquireBeginEventArgs>(CacheAcquireBegin);
            _bootstrapperModel.Bootstrapper.CacheComplete += new EventHandler<CacheCompleteEventArgs>(CacheComplete);

            _bootstrapperModel.ScheduledActionChanged += new EventHandler<ScheduledActionChangedEventArgs>(ScheduledActionChanged);
            // Runs once so the texts match the action already scheduled; later changes arrive
            // through ScheduledActionChanged.
            UpdateLocalization();
        }

        public string ProgressText
        {
            get
            {
                return _progressText;
            }
            set
            {
                _progressText = value;
                OnPropertyChanged("ProgressText");
            }
        }

        public int PackageProgress
        {
            get
            {
                return _packageProgress;
            }
            set
            {
                if (_packageProgress != value)
                {
                    _packageProgress = value;
                    OnPropertyChanged("PackageProgress");
                }
            }
        }

        public int BundleProgress
        {
            get
            {
                return _boundleProgress;
            }
            set
            {
                if (_boundleProgress != value)
                {
                    _boundleProgress = value;
                    OnPropertyChanged("BundleProgress");
                }
            }
        }

        public string ProgressMessage
        {
            get
            {
                return _message;
            }
            set
            {
                if (_message != value)
                {
                    _message = value;
                    OnPropertyChanged("ProgressMessage");
                }
            }
        }

        void CacheComplete(object sender, CacheCompleteEventArgs e)
        {
            lock (this)
            {
                // Completion of caching fills both bars to 100 until later progress events set new
                // values.
                BundleProgress = 100;
                PackageProgress = 100;
            }
        }

        void CacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
        {
            lock (this)
            {
                // This callback only relays cancellation; its progress values are not shown.
                e.Result = _bootstrapperModel.IsCancelling ? Result.Cancel : Result.Ok;
            }
        }

        void CacheAcquireBegin(object sender, CacheAcquireBeginEventArgs e)
        {
            lock (this)
            {
                // The payload id becomes the status line before the cancel check, so it is shown
                // even when the answer is Cancel.
                ExecuteCacheMessage(e);
                e.Result = _bootstrapperModel.IsCancelling ? Result.Cancel : Result.Ok;
            }
        }

        private void ScheduledActionChanged(object sender, ScheduledActionChangedEventArgs e)
        {
            UpdateLocalization();
        }

        private void UpdateLocalization()
        {
            TitleText = GetTitleText();
            ProgressText = GetProgressText();
        }

        void ExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
        {
            lock (this)
            {
                // Only ActionStart messages change the status line; other MSI message types are
                // answered but not displayed.
                if (e.MessageType == InstallMessage.ActionStart)
                {
                    ProgressMessage = e.Message;
                }
                e.Result = _bootstrapperModel.IsCancelling ? Result.Cancel : Result.Ok;
            }
        }

        /// <summary>
        /// Called only from CacheAcquireBegin, which already holds the lock.
        /// </summary>
        private void ExecuteCacheMessage(CacheAcquireBeginEventArgs e)
        {
            ProgressMessage = e.PayloadId;
        }

        void ExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            lock (this)
            {
                // Execute progress and general progress write the same two properties, so
                // whichever event arrives last decides the bars. E.g. 40% of a package at 15%
                // overall sets PackageProgress 40 and BundleProgress 15 and logs "<id> - 40% -
                // overall 15%".
                PackageProgress = e.ProgressPercentage;
                BundleProgress = e.OverallPercentage;
                _bootstrapperModel.Engine.Log(LogLevel.Standard, string.Format("{0} - {1}% - overall {2}%", e.PackageId, e.ProgressPercentage, e.OverallPercentage));
                e.Result = _bootstrapperModel.IsCancelling ? Result.Cancel : Result.Ok;
            }
        }

        void UpdateProgress(object sender, ProgressEventArgs e)
        {
            lock (this)
            {
                // Same as ExecuteProgress except that the log line carries no package id.
                PackageProgress = e.ProgressPercentage;
                BundleProgress = e.OverallPercentage;
                _bootstrapperModel.Engine.Log(LogLevel.Standard, string.Format("{0}% - overall {1}%", e.ProgressPercentage, e.OverallPercentage));
                e.Result = _bootstrapperModel.IsCancelling ? Result.Cancel : Result.Ok;
            }
        }

        private string GetTitleText()
        {
            // Both update actions share one text; any action not listed falls back to
            // Resources.Unknown.
            switch (_bootstrapperModel.ScheduledAction)
            {
                case LaunchAction.Uninstall:
                    return string.Format(Properties.Resources.DlgProgressTitleUninstall, _bootstrapperModel.BundleName);

                case LaunchAction.UpdateReplace:
                case LaunchAction.UpdateReplaceEmbedded:
                    return string.Format(Properties.Resources.DlgProgressTitleUpdate, _bootstrapperModel.BundleName);

                case LaunchAction.Install:
                    return string.Format(Properties.Resources.DlgProgressTitleInstall, _bootstrapperModel.BundleName);

                case LaunchAction.Modify:
                    return string.Format(Properties.Resources.DlgProgressTitleModify, _bootstrapperModel.BundleName);

                case LaunchAction.Repair:
                    return string.Format(Properties.Resources.DlgProgressTitleRepair, _bootstrapperModel.BundleName);
            }

            return Properties.Resources.Unknown;
        }

        private string GetProgressText()
        {
            // Mirrors GetTitleText case for case, so the title and body text describe the same
            // action.
            switch (_bootstrapperModel.ScheduledAction)
            {
                case LaunchAction.Uninstall:
                    return string.Format(Properties.Resources.DlgProgressTextUninstall, _bootstrapperModel.BundleName);

                case LaunchAction.UpdateReplace:
                case LaunchAction.UpdateReplaceEmbedded:
                    return string.Format(Properties.Resources.DlgProgressTextUpdate, _bootstrapperModel.BundleName);

                case LaunchAction.Install:
                    return string.Format(Properties.Resources.DlgProgressTextInstall, _bootstrapperModel.BundleName);

                case LaunchAction.Modify:
                    return string.Format(Properties.Resources.DlgProgressTextModify, _bootstrapperModel.BundleName);

                case LaunchAction.Repair:
                    return string.Format(Properties.Resources.DlgProgressTextRepair, _bootstrapperModel.BundleName);
            }

            return Properties.Resources.Unknown;
        }
    }
}
