/*
 * Checks two pieces of the installer front end that load without WPF.
 * BootstrapperVariableEvaluator.IsTrue is given a minimal IBootstrapperVariable, and
 * NavigationEngine is given plain ViewModelBase pages. The stubs carry no behaviour, so every
 * result comes from the classes under test.
 */
using IxtaTia.Models;
using IxtaTia.Navigation;
using IxtaTia.ViewModels;
using System.Collections.Generic;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// The installer front end's logic that loads without WPF. BootstrapperModel holds a WPF
    /// Window, so on Mono (no PresentationFramework) it, the page factory and the commands built
    /// on it cannot be loaded.
    /// </summary>
    public class IxtaTiaTests
    {
        private class Variable : IBootstrapperVariable
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }

        private class Page : ViewModelBase
        {
        }

        [Fact]
        public void VariableEvaluatorReadsTrueFromTheBundleValue()
        {
            // IsTrue accepts True, 1 and YES, so case does not matter; no and the empty string
            // give false.
            Assert.True(BootstrapperVariableEvaluator.IsTrue(new Variable { Value = "True" }));
            Assert.True(BootstrapperVariableEvaluator.IsTrue(new Variable { Value = "1" }));
            Assert.True(BootstrapperVariableEvaluator.IsTrue(new Variable { Value = "YES" }));
            Assert.False(BootstrapperVariableEvaluator.IsTrue(new Variable { Value = "no" }));
            Assert.False(BootstrapperVariableEvaluator.IsTrue(new Variable { Value = "" }));
        }

        [Fact]
        public void NavigationWalksThePagesInLayoutOrder()
        {
            Page start = new Page(), summary = new Page(), finish = new Page();
            var navigation = new NavigationEngine { ModelViews = new List<ViewModelBase> { start, summary, finish } };
            int changes = 0;
            navigation.CurrentViewModelChanged += () => changes++;

            // With no current page there is no next page.
            Assert.False(navigation.IsNextView());
            navigation.CurrentViewModel = start;
            Assert.False(navigation.IsPreviousView());
            Assert.Same(summary, navigation.GetNextView());
            Assert.Same(finish, navigation.GetNextView());
            Assert.False(navigation.IsNextView());
            Assert.True(navigation.IsPreviousView());
            Assert.Same(summary, navigation.GetPreviousView());
            // Setting CurrentViewModel and each of the three Get calls raise
            // CurrentViewModelChanged once, hence 4.
            Assert.Equal(4, changes);
        }
    }
}
