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
            // the tools manager lists a user's cycle as a quick key row (MITEZA.StylesAndCyclesUi cycle manager)
            var cycle = new CustomFormatCycle { Id = Guid.NewGuid().ToString(), Name = "Margins", KeyMask = "CS-F5" };

            var row = new QuickKeyViewModel(cycle);

            Assert.Equal("Margins", row.Caption);
            Assert.True(row.KeyCombination.HasCtrl && row.KeyCombination.HasShift && !row.KeyCombination.HasAlt);
            Assert.Equal("CS-F5", row.KeyCombination.KeyMask);
            Assert.True(row.IsCustomCycleKey);
            Assert.Equal(cycle.Id, row.DynamicObjectId);
        }

        [Fact]
        public void StyleDeletedWhileSearchingLeavesTheSearchList()
        {
            // the style manager (MITEZA.StylesAndCyclesUi) shows the search list while search text is typed
            var adapter = new MockStylesAndCyclesAdapter();
            adapter.ExcelCellStyles.Add(new FormatCycleStep("Header", new FormatChangesList(), true, true));
            adapter.ExcelCellStyles.Add(new FormatCycleStep("Heading 2", new FormatChangesList(), true, true));
            using (var manager = new StyleManagerViewModel(adapter))
            {
                manager.StyleSearchText = "head";
                Assert.Equal(2, manager.SearchStylesList.Count);

                adapter.ExcelCellStyles.RemoveAt(1);
                PubSubManager.NotifyBroadcast("CustomStylesAndCycles:CustomStylesChanged", this);

                Assert.Equal(new[] { "Header" }, manager.SearchStylesList.Select(s => s.StyleVM.Name));
            }
        }

        [Fact]
        public void TickingWrapTextUnticksShrinkToFit()
        {
            // style editor, alignment tab (MITEZA.StylesAndCyclesUi): the two boxes exclude each other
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
