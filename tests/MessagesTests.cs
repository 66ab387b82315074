/*
 * Checks that each UIMessages question returns the answer that matches the DetailMessageBox button
 * pressed. Answer shows the question inside Ui.Run and clicks the named button on each tick.
 */
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.CommonForms;
using WellaFen.RennoVik.Utilities;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class MessagesTests
    {
        private static T Answer<T>(System.Func<T> show, string button)
        {
            T result = default(T);
            Ui.Run(() => result = show(), () => Ui.Click<DetailMessageBox>(button));
            return result;
        }

        [Fact]
        public void ButtonsMapToAnswers()
        {
            Assert.True(Answer(() => UIMessages.ShowYesNoQuestion("Q", "Go?"), "Yes"));
            Assert.False(Answer(() => UIMessages.ShowYesNoWarning("Q", "Go?"), "No"));
            Assert.Equal(CancelBoolean.False, Answer(() => UIMessages.ShowYesNoCancelQuestion("Q", "Go?"), "No"));
            Assert.Equal(CancelBoolean.Cancel, Answer(() => UIMessages.ShowYesNoLaterQuestion("Q", "Go?"), "Ask me later"));
            // Retry maps to CancelBoolean.True, just as Ask me later maps to CancelBoolean.Cancel.
            Assert.Equal(CancelBoolean.True, Answer(() => UIMessages.ShowRetrySkipCancelQuestion(null, "Q", "Move?", null, null), "Retry"));
        }
    }
}
