/*
 * Checks the order in which AutomationAction runs its steps, and what happens when the task fails,
 * through StepAction, a subclass that records each overridden step, can throw a given exception
 * from its task, and counts undo registrations. The tests run it either directly through Execute
 * or through AutomationActionInvoker, with or without a failing pre-test.
 */
using System;
using System.Collections.Generic;
using FENDALIO.Automation;
using Xunit;

namespace Suite.Tests.Automation
{
    public class AutomationActionTests
    {
        /// <summary>
        /// Pre and done call their base versions, so the base action's own work still runs there;
        /// undo registration is replaced outright and only counted.
        /// </summary>
        private class StepAction : AutomationAction
        {
            public readonly List<string> Steps = new List<string>();
            public Exception TaskFailure;
            public int UndoRegistrations;

            public StepAction() : base("CleverCopyDown", "COPY_PASTE")
            {
            }

            protected override void PreAutomationTasks() { Steps.Add("pre"); base.PreAutomationTasks(); }
            protected override void AutomationTask() { Steps.Add("task"); if (TaskFailure != null) throw TaskFailure; }
            protected override void PostAutomationTasks() { Steps.Add("post"); }
            protected override void OnSuccessfulCompletion() { Steps.Add("done"); base.OnSuccessfulCompletion(); }
            public override void CleanUp() { Steps.Add("cleanup"); }
            protected override void TryRegisterUndoStep() { UndoRegistrations++; }
        }

        /// <summary>
        /// A pre-test whose ExecuteTest always throws.
        /// </summary>
        private class FailingTest : IAutomationActionTest
        {
            public void ExecuteTest() { throw new InvalidOperationException("not ready"); }
        }

        [Fact]
        public void AnActionRunsItsStepsInOrderAndCleansUp()
        {
            var action = new StepAction();
            AutomationActionInvoker.ExecuteAction(action);
            Assert.Equal(new[] { "pre", "task", "post", "done", "cleanup" }, action.Steps);
        }

        [Fact]
        public void AFailingTaskSkipsTheRemainingStepsAndReachesTheCaller()
        {
            var failure = new InvalidOperationException("range is locked");
            var action = new StepAction { TaskFailure = failure };
            Assert.Same(failure, Assert.Throws<InvalidOperationException>(() => action.Execute()));
            // The failure stops post and done from running, cleanup still runs, and the caller
            // receives the same exception instance.
            Assert.Equal(new[] { "pre", "task", "cleanup" }, action.Steps);
        }

        [Fact]
        public void TheUndoStepIsRegisteredOnceOnSuccessAndNotOnFailure()
        {
            var done = new StepAction();
            done.Execute();
            var failed = new StepAction { TaskFailure = new InvalidOperationException("range is locked") };
            Assert.Throws<InvalidOperationException>(() => failed.Execute());
            Assert.Equal(new[] { 1, 0 }, new[] { done.UndoRegistrations, failed.UndoRegistrations });
        }

        [Fact]
        public void AFailingPreTestKeepsTheActionFromRunning()
        {
            var action = new StepAction();
            Assert.Throws<InvalidOperationException>(() => AutomationActionInvoker.ExecuteAction(action, new FailingTest()));
            // The pre-test throws before any step starts, so nothing is recorded and its exception
            // reaches the caller.
            Assert.Empty(action.Steps);
        }
    }
}
