/*
 * A named FAQ category with its association id and its list of questions. FAQViewModel lists these
 * in its picker and shows each one as a titled group.
 */
using System.Collections.Generic;
using SelviRo.Core.Models;

namespace SelviRo.FAQs.Models
{
    public class QuestionCategory : IVelberelModel<string>
    {
        public string AssociationId { get; set; }
        public List<FAQModel> FrequentlyAskedQuestions { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
