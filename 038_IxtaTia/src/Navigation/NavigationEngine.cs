using System;
using System.Collections.Generic;
using IxtaTia.Models;
using IxtaTia.ViewModels;

namespace IxtaTia.Navigation
{
    public class NavigationEngine
    {
        private ViewModelBase _currentViewModel;
        private List<ViewModelBase> _modelViews;

        public event Action CurrentViewModelChanged;

        public NavigationEngine() { }

        public ViewModelBase CurrentViewModel
        {
            get => _currentViewModel;
            set
            {
                // Every assignment raises CurrentViewModelChanged, even when the same view is
                // assigned again.
                _currentViewModel = value;
                OnCurrentViewModelChanged();
            }
        }
        public List<ViewModelBase> ModelViews { get => _modelViews; set => _modelViews = value; }

        private void OnCurrentViewModelChanged() =>
            CurrentViewModelChanged?.Invoke();

        /// <summary>
        /// ModelViews must be set before any navigation call. A null current view reports no
        /// previous view.
        /// </summary>
        public bool IsPreviousView() =>
            _currentViewModel == null ? false : ModelViews.IndexOf(_currentViewModel) > 0;

        public ViewModelBase GetPreviousView()
        {
            int index = ModelViews.IndexOf(_currentViewModel);
            // Call only when IsPreviousView is true. On the first view the index becomes -1, and
            // the list indexer throws ArgumentOutOfRangeException.
            return CurrentViewModel = ModelViews[--index];
        }

        public bool IsNextView() =>
            _currentViewModel == null ? false : ModelViews.IndexOf(_currentViewModel) < ModelViews.Count - 1;

        public ViewModelBase GetNextView()
        {
            int index = ModelViews.IndexOf(_currentViewModel);
            // Call only when IsNextView is true, or the last view throws. If the current view is
            // null or not in ModelViews, IndexOf gives -1 and this moves to the first view.
            return CurrentViewModel = ModelViews[++index];
        }

        /// <summary>
        /// Handler method for OnExecuteError method in Bootstrapper Class.
        /// </summary>
        /// <param name="sender">Object that came from the Bootsrapper, represents the Bootsrapper class</param>
        /// <param name="args">Represents a MessageEventArgs object</param>
        public void OnExecutionError(object sender, MessageEventArgs args) =>
            ShowFinishView(args.Message, false, false, true);

        /// <summary>
        /// Handler method for OnFinishBundle method in Bootstrapper Class.
        /// </summary>
        /// <param name="sender">Object that came from the Bootsrapper, represents the Bootsrapper class</param>
        /// <param name="args">Represents a FinishMessageEventArgs object</param>
        public void OnFinishBundle(object sender, FinishMessageEventArgs args) =>
            ShowFinishView(args.Message, args.RestartRequired, args.RestartInitiated, false);

        /// <summary>
        /// Navigate to the summary view in the user interface flow of the bundle.
        /// </summary>
        /// <param name="summaryMessage">Message text</param>
        public void ShowSummaryView(string summaryMessage)
        {
            // Only the exact type matches, so a subclass of SummaryViewModel is not found.
            ViewModelBase summaryViewModel = ModelViews.Find(x => x.GetType() == typeof(SummaryViewModel));

            // Update summary message.
            if (!String.IsNullOrEmpty(summaryMessage) && summaryViewModel is SummaryViewModel)
                (summaryViewModel as SummaryViewModel).SummaryText = summaryMessage;

            // An empty message keeps the existing text. The throw comes only after the lookup
            // finds nothing.
            if (summaryViewModel != null)
                CurrentViewModel = summaryViewModel;
            else
                throw new Exception("Summary model view does not exists!");
        }

        /// <summary>
        /// Navigate to the finish view in the user interface flow of the bundle.
        /// </summary>
        /// <param name="finalMessage">Message text</param>
        private void ShowFinishView(string finalMessage, bool restartRequired, bool resartInitiated, bool isError)
        {
            // Find the finish view
            ViewModelBase finishViewModel = ModelViews.Find(x => x.GetType() == typeof(FinishViewModel));

            // Without a finish view, setup is skipped and the throw below is reached.
            FinishViewModel vm = finishViewModel as FinishViewModel;
            if (vm != null)
            {
                // Update finish message
                if (!String.IsNullOrEmpty(finalMessage))
                    vm.FinishText = finalMessage;

                // Setup correct view.
                if (isError)
                {
                    // Errors hide the restart and run choices and leave only the log link visible.
                    vm.IsRestartNowVisible = false;
                    vm.RestartNow = false;
                    vm.IsRunNowVisible = false;
                    vm.RunNow = false;
                    vm.IsHyperlinkVisible = false;
                    vm.IsAdditionalTextVisible = false;
                    vm.IsHyperlinkAdditionalTextVisible = false;
                    vm.IsLogHyperlinkVisible = true;
                }
                else
                {
                    // Success without a restart leaves every flag as the view model already had
                    // it.
                    if (restartRequired)
                    {
                        // Restart required
                        vm.IsRestartNowVisible = true;
                        vm.RestartNow = true;
                        vm.IsRunNowVisible = false;
                        vm.RunNow = false;

                        // Once a restart has started, the hyperlinks are hidden.
                        if (resartInitiated)
                        {
                            vm.IsHyperlinkVisible = false;
                            vm.IsHyperlinkAdditionalTextVisible = false;
                        }
                    }
                }
            }

            if (finishViewModel != null)
                CurrentViewModel = finishViewModel;
            else
                throw new Exception("Finish model view does not exists!");
        }
    }
}
