/*
 * One scenario input, made of id, address, name and value, all strings.
 */
namespace MITEZA.ScenariosUi.Models
{
    public class ScenarioInput
    {
        public string Id { get; set; }
        public string Address { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
