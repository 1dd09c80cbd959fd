using System;
using System.Linq;
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.PubSub;
using MITEZA.StylesAndCyclesUi.Styles;
using Xunit;

namespace Suite.Tests.OfficeUi
{
    public class QuickKeyViewModelTests
    {
        // the designer mock lists no text directions in a shape the alignment tab can read
        private class StylesAdapter : MockStylesAndCyclesAdapter, IStylesAndCyclesAdapter
        {
            string IStylesAndCyclesAdapter.GetTextDirectionList() => "{}";
        }

        [Fact]
        public void CustomCycleRowCarriesItsKeyAndADynamicCommand()
        {
            // the tools manager lists a user's cycle as a quick key row (101 cycle manager)
            var cycle = new CustomFormatCycle { Id = Guid.NewGuid().ToString(), Name = "Margins", KeyMask = "CS-F5" };

            var row = new QuickKeyViewModel(cycle);

            Assert.Equal("Margins", row.Caption);
            Assert.True(row.KeyCombination.HasCtrl && row.KeyCombination.HasShift && !row.KeyCombination.HasAlt);
            Assert.Equal("CS-F5", row.KeyCombination.KeyMask);
            Assert.True(row.IsCustomCycleKey);
            Assert.Equal(cycle.Id, row.DynamicObjectId);
        }

        [Fact]
        public void TickingWrapTextUnticksShrinkToFit()
        {
            // style editor, alignment tab (101): the two boxes exclude each other
            var alignment = new AlignmentViewModel(new StylesAdapter());
            alignment.IsShrinkToFitChecked = true;
            bool announced = false;
            alignment.PropertyChanged += (s, e) => announced |= e.PropertyName == "IsShrinkToFitChecked";

            alignment.IsWrapTextChecked = true;

            Assert.True(announced);
            Assert.False(alignment.IsShrinkToFitChecked);
            Assert.Equal("False", alignment.ShrinkToFit.Value);
        }
    }
}
