using System;
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using Xunit;

namespace Suite.Tests.OfficeUi
{
    public class QuickKeyViewModelTests
    {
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
    }
}
