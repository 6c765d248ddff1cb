/*
 * Seeds local storage with fixed reference data: sections, questions, answers, links between
 * related questions, and a country list. FeedDatabase is the entry point. It creates the
 * repository factory kept in a static field, then awaits the five feed methods one after another,
 * so each list reaches its repository only after the previous write has completed. The feed
 * methods read that shared field, so any of them called on its own before FeedDatabase has run
 * finds it null. Every record takes an explicit numeric id as its first argument, and the lists
 * refer to one another only through those ids.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IxraTia.Sante.Models;
using IxraTia.Sante.Repositories;
using Xamarin.Essentials;

namespace IxraTia.Sante.Services
{
    /// <summary>
    /// A static class with no instances. Its only state is the factory field below, which lives as
    /// long as the type does. Callers reach everything through the class name, and all five feed
    /// methods are public, so they can also be called one at a time once the field has been set.
    /// </summary>
    public static class DatabaseFeederService
    {
        /// <summary>
        /// Set only by FeedDatabase and read by every feed method to reach its repository. It is
        /// null until FeedDatabase has run once, and the feed methods use it without checking, so a
        /// feed method called first throws a NullReferenceException. Because the field is static, a
        /// second FeedDatabase call replaces the factory. Any feed step of an earlier run that has
        /// not started yet will then read the new factory, because each step reads the field when
        /// it runs.
        /// </summary>
        private static RepositoryFactory _repositoryFactory;
        /// <summary>
        /// Runs the whole seed in a fixed order. Each step is awaited before the next begins, so no
        /// two repository writes from one call overlap. If a step throws, the await rethrows the
        /// exception here, the remaining steps do not run, and the returned task faults with it.
        /// Lists already handed over are not undone by anything in this method. The caller must
        /// await the returned task to know the seed has finished.
        /// </summary>
        public static async Task FeedDatabase()
        {
            // A new factory for every run, replacing any earlier one in the static field. This
            // assignment has to happen before the first feed call, because each feed method gets
            // its repository from this field and has no other way to reach one.
            _repositoryFactory = new RepositoryFactory();
            // Sections come first because each question below carries a section id as its second
            // argument. For example, question 50 uses 18, the EN section named Reimbursement, so
            // the sections those ids name are written before the questions that use them.
            await FeedSections();
            // Questions come before answers and question links, because both of those lists use
            // question ids. Each answer's second number and both numbers of every link are ids
            // from this list.
            await FeedQuestions();
            // Answers are the only step whose content depends on a runtime value: a stored
            // preference read inside FeedAnswers. The wording written here reflects that
            // preference as it stands when this line runs, not when the answers are later read.
            await FeedAnswers();
            // Links between questions. Every id used in this list falls between 1 and 47, so all
            // of them point at questions from the first group, the one whose last constructor
            // argument is 1.
            await FeedAssociatedQuestions();
            // Countries come last. No other list in this class uses a country id, so this step
            // could move within the order without changing what the other steps write.
            await FeedCountries();
        }

        /// <summary>
        /// Builds the section list in memory and passes all of it to the section repository in one
        /// awaited call. The list is rebuilt from the literals on every call, so repeated runs hand
        /// the repository the same ids and values each time.
        /// </summary>
        public static async Task FeedSections()
        {
            // Thirty-two sections with ids 1 to 32, each given a name, a language code and a 0 or
            // 1 value. Ids 1 to 14 are all FR with value 1. Ids 15 to 32 all have value 0 and come
            // in FR/EN pairs of consecutive ids: 15 and 16, 17 and 18, and so on. EN comes first
            // only in pairs 25/26 and 29/30. Names are not unique: Remboursement is both 12 and
            // 17, and Extranet is both 19 (FR) and 20 (EN). Only the id tells such entries apart.
            List<Section> liste = new List<Section>
            {
                new Section(1, "Adhésion", "FR", 1),
                new Section(2, "Autre", "FR", 1),
                new Section(3, "Contact", "FR", 1),
                new Section(4, "Contrat Responsable", "FR", 1),
                new Section(5, "Devis", "FR", 1),
                new Section(6, "E-Services", "FR", 1),
                new Section(7, "Garanties", "FR", 1),
                new Section(8, "Hospitalisation", "FR", 1),
                new Section(9, "Infos adhésion", "FR", 1),
                new Section(10, "Justificatifs", "FR", 1),
                new Section(11, "Noémisation", "FR", 1),
                new Section(12, "Remboursement", "FR", 1),
                new Section(13, "Réseaux de soins", "FR", 1),
                new Section(14, "Tiers-Payant", "FR", 1),
                new Section(15, "Service Client", "FR", 0),
                new Section(16, "Customer service", "EN", 0),
                new Section(17, "Remboursement", "FR", 0),
                new Section(18, "Reimbursement", "EN", 0),
                new Section(19, "Extranet", "FR", 0),
                new Section(20, "Extranet", "EN", 0),
                new Section(21, "Prise en charge", "FR", 0),
                new Section(22, "Letter of Guarantee", "EN", 0),
                new Section(23, "Noémisation", "FR", 0),
                new Section(24, "Noemie link", "EN", 0),
                new Section(25, "ZENNORA membership card", "EN", 0),
                new Section(26, "Carte d'appartenance", "FR", 0),
                new Section(27, "Adhésion", "FR", 0),
                new Section(28, "Contract details", "EN", 0),
                new Section(29, "Expatriation", "EN", 0),
                new Section(30, "Expatriation", "FR", 0),
                new Section(31, "Autres", "FR", 0),
                new Section(32, "Other", "EN", 0)
            };
            // Passes the whole list to the section repository in one call. The method's task
            // completes only when that call's task does, and an exception from it reaches
            // FeedDatabase through the await.
            await _repositoryFactory.GetSectionRepository().InsertOrReplaceItemsAsync(liste);
        }

        /// <summary>
        /// Builds 97 questions and passes them to the question repository in one awaited call.
        /// Nothing here checks that the section ids exist; the numbers simply agree with the list
        /// in FeedSections. If a section id changes there, the second argument of every question
        /// pointing at it must change here too.
        /// </summary>
        public static async Task FeedQuestions()
        {
            // Each entry holds an id, a section id, the text, a 0 or 1 value, a language, and a
            // final 0 or 1 value that always equals the value of the section it points to. Ids 1
            // to 49 are FR, point into sections 1 to 14, and end in 1. Ids 50 to 73 are EN and 74
            // to 98 are FR; all of these point into sections 15 to 32 and end in 0. A question's
            // language always matches its section's. No entry uses id 89. Some wordings repeat:
            // question 4 and question 74 share text but sit in sections 12 and 17.
            List<Question> liste = new List<Question>
            {
                new Question(1, 12, "Que sont les médecines douces ? (ostéopathe, acupuncteur, chiropracteur, etc.), serai-je remboursé?",
                    1, "FR", 1),
                new Question(2, 7, "Quel est le montant de mes garanties ?",
                    1, "FR", 1),
                new Question(3, 12, "Comment obtenir le remboursement de frais optique ou dentaire ?",
                    1, "FR", 1),
                new Question(4, 12, "Quel est le délai de remboursement ?",
                    1, "FR", 1),
                new Question(5, 12, "Comment obtenir le remboursement des frais de santé ?",
                    1, "FR", 1),
                new Question(6, 10, "Comment envoyer mes documents ?",
                    1, "FR", 1),
                new Question(7, 11, "Comment mettre en place la télétransmission ?",
                    1, "FR", 1),
                new Question(8, 12, "Quelle est la délai maximum pour vous transmettre mes justificatifs ?",
                    1, "FR", 1),
                new Question(9, 8, "Comment faire ma demande de prise en charge hospitalière ou maternité ?",
                    1, "FR", 1),
                new Question(10, 11, "Qu'est ce que la télétransmission (Noemie) ?",
                    0, "FR", 1),
                new Question(11, 3, "Comment contacter le Service Clients ?",
                    0, "FR", 1),
                new Question(12, 1, "Comment ajouter ou retirer un bénéficiaire ?",
                    0, "FR", 1),
                new Question(13, 11, "Comment bénéficier de la télétransmission ?",
                    0, "FR", 1),
                new Question(14, 11, "Comment arrêter la télétransmission ?",
                    0, "FR", 1),
                new Question(15, 10, "Faut-il transmettre les originaux des factures ?",
                    0, "FR", 1),
                new Question(16, 11, "Comment savoir si la télétransmission fonctionne ?",
                    0, "FR", 1),
                new Question(17, 5, "Quelle est la différence entre un devis et une prise en charge ?\u00A0",
                    0, "FR", 1),
                new Question(18, 11, "Que faire si la télétransmission ne fonctionne pas ?",
                    0, "FR", 1),
                new Question(19, 6, "Comment recevoir mes relevés par email et être informé des nouveaux remboursements ?",
                    0, "FR", 1),
                new Question(20, 7, "Comment suis-je couvert en cas d'expatriation ?",
                    0, "FR", 1),
                new Question(21, 13, "Qu'est-ce que les réseaux Itelis, Santéclair, Viamedis ?",
                    0, "FR", 1),
                new Question(22, 13, "Comment trouver un professionnel de santé ?",
                    0, "FR", 1),
                new Question(23, 14, "Qu'est-ce que le Tiers Payant ?",
                    0, "FR", 1),
                new Question(24, 12, "Qu'est-ce que le parcours de soins\u00A0?",
                    0, "FR", 1),
                new Question(25, 1, "Où trouver le Bulletin Individuel d'Affiliation ?",
                    0, "FR", 1),
                new Question(26, 8, "Que faire en cas de dépassement d'honoraires lié à une hospitalisation ?",
                    0, "FR", 1),
                new Question(27, 1, "Qu'est-ce que l'attestation Vitale ?",
                    0, "FR", 1),
                new Question(28, 5, "Comment envoyer mes devis ?",
                    0, "FR", 1),
                new Question(29, 12, "Comment suis-je informé des remboursements effectués sur mon compte ?",
                    0, "FR", 1),
                new Question(30, 7, "Comment suis-je couvert dans le cadre d'un déplacement en dehors de l'Union Européenne ?",
                    0, "FR", 1),
                new Question(31, 12, "Qu'est ce que le reste à charge ?",
                    0, "FR", 1),
                new Question(32, 1, "Comment ajouter ou supprimer une option ?",
                    0, "FR", 1),
                new Question(33, 9, "Comment mettre à jour mes coordonnées bancaires?",
                    0, "FR", 1),
                new Question(34, 9, "Comment mettre à jour mon adresse postale ?",
                    0, "FR", 1),
                new Question(35, 9, "Comment mettre à jour mon email ?",
                    0, "FR", 1),
                new Question(36, 9, "Comment modifier mon mot de passe de connexion ?",
                    0, "FR", 1),
                new Question(37, 1, "J'ai besoin d'un certificat d'affiliation / radiation",
                    0, "FR", 1),
                new Question(38, 14, "J'ai perdu ma carte de Tiers Payant, comment en recevoir une nouvelle ?",
                    0, "FR", 1),
                new Question(39, 2, "Je change de centre de Sécurité sociale, dois-je vous informer ?",
                    0, "FR", 1),
                new Question(40, 3, "Je n'arrive pas à vous adresser un document / une pièce jointe, via le formulaire de contact. Comment faire ?",
                    0, "FR", 1),
                new Question(41, 6, "Je suis abonné au service « E-relevé » mais je n'arrive pas à ouvrir mes documents.",
                    0, "FR", 1),
                new Question(42, 2, "Où trouver mon attestation carte vitale ?",
                    0, "FR", 1),
                new Question(43, 2, "Qu'appelle-t-on 'Auxiliaires médicaux' ?",
                    0, "FR", 1),
                new Question(44, 4, "Qu’est-ce que le TM (Ticket Modérateur) ?",
                    0, "FR", 1),
                new Question(45, 4, "Qu’est-ce qu’un contrat responsable ?",
                    0, "FR", 1),
                new Question(46, 4, "Comment savoir si mon médecin est adhérent au CAS ?",
                    0, "FR", 1),
                new Question(47, 4, "Le contrat responsable, qu'est ce que ça change pour moi ?",
                    0, "FR", 1),
                new Question(48, 4, "Pourquoi une consultation est-elle mieux remboursée quand le médecin est adhérent au CAS ?",
                    0, "FR", 1),
                new Question(49, 4, "Qu’est-ce que le CAS (Contrat d’Accès aux Soins) ?",
                    0, "FR", 1),
                new Question(50, 18, "How long is the process of reimbursement?",
                    1, "EN", 0),
                new Question(51, 18, "What is the reimbursement process for my medical claims?",
                    1, "EN", 0),
                new Question(52, 18, "What should I do in case of overrun fee during my hospitalisation?",
                    0, "EN", 0),
                new Question(53, 18, "What is the single desk?",
                    0, "EN", 0),
                new Question(54, 18, "How am I informed of the payments made to my account?",
                    0, "EN", 0),
                new Question(55, 16, "How can I send my documents?",
                    0, "EN", 0),
                new Question(56, 16, "How can I update my email address?",
                    0, "EN", 0),
                new Question(57, 16, "How can I update my postal address?",
                    0, "EN", 0),
                new Question(58, 16, "How can I change my login password?",
                    0, "EN", 0),
                new Question(59,16, "How can I contact the customer service representative?",
                    0, "EN", 0),
                new Question(60, 20, "How can I be informed of my reimbursements and receive my statements by mail?",
                    0, "EN", 0),
                new Question(61, 20, "Where can I find my table of benefits?",
                    1, "EN", 0),
                new Question(62, 20, "I've subscribed to the \"E-statements\" service but I can't open my documents.",
                    0, "EN", 0),
                new Question(63, 22, "How can I ask for a direct billing for my hospitalisation or maternity stay?",
                    1, "EN", 0),
                new Question(64, 22, "How should I send my (medical) estimates?",
                    0, "EN", 0),
                new Question(65, 22, "What's the difference between an estimate and a letter of guarantee?",
                    0, "EN", 0),
                new Question(66, 24, "What is the Noemie teletransmission system?",
                    0, "EN", 0),
                new Question(67, 25, "I've lost my card, how can I ask for a new one?",
                    0, "EN", 0),
                new Question(68, 28, "How can I add or withdraw a beneficiary from my contract?",
                    1, "EN", 0),
                new Question(69, 28, "How can I add or change an option?",
                    0, "EN", 0),
                new Question(70, 28, "How can I update my bank account information?",
                    0, "EN", 0),
                new Question(71, 28, "How can I update my country of expatriation ?",
                    1, "EN", 0),
                new Question(72, 29, "How can I prepare for travel?",
                    1, "EN", 0),
                new Question(73, 32, "I've quit my job, how can I keep my healthcare contract?",
                    0, "EN", 0),
                new Question(74, 17, "Quel est le délai de remboursement ?",
                    1, "FR", 0),
                new Question(75, 17, "Comment obtenir le remboursement des frais de santé ?",
                    1, "FR", 0),
                new Question(76, 17, "Que faire en cas de dépassement d'honoraire lié à une hospitalisation ?",
                    0, "FR", 0),
                new Question(77, 17, "Qu'est ce que le guichet unique ?",
                    0, "FR", 0),
                new Question(78, 17, "Comment suis-je informé des remboursements effectués sur mon compte ?",
                    0, "FR", 0),
                new Question(79, 15, "Comment envoyer mes documents ?",
                    0, "FR", 0),
                new Question(80, 15, "Comment mettre à jour mon e-mail ?",
                    0, "FR", 0),
                new Question(81, 15, "Comment mettre à jour mon adresse postale ?",
                    0, "FR", 0),
                new Question(82, 15, "Comment modifier mon mot de passe de connexion ?",
                    0, "FR", 0),
                new Question(83, 15, "Comment joindre mon service client ?",
                    0, "FR", 0),
                new Question(84, 19, "Comment faire pour recevoir mes relevés par mail et et être informé de mes remboursements ?",
                    0, "FR", 0),
                new Question(85, 19, "Quel est le montant de mes garanties ?",
                    1, "FR", 0),
                new Question(86, 19, "Je suis abonné au service « E-relevés » mais je n'arrive pas à ouvrir mes documents.",
                    0, "FR", 0),
                new Question(87, 21, "Comment faire ma demande de prise en charge hospitalière ou maternité ?",
                    1, "FR", 0),
                new Question(88, 21, "Comment envoyer mes devis ?",
                    0, "FR", 0),
                new Question(90, 21, "Quelle est la différence entre un devis et une prise en charge ?",
                    0, "FR", 0),
                new Question(91, 23, "Qu'est ce que la télétransmission (Noemie) ?",
                    0, "FR", 0),
                new Question(92, 26, "J'ai perdu ma carte, comment en recevoir une nouvelle ?",
                    0, "FR", 0),
                new Question(93, 27, "Comment ajouter ou supprimer un bénéficiaire ?",
                    1, "FR", 0),
                new Question(94, 27, "Comment faire pour ajouter ou supprimer une option ?",
                    0, "FR", 0),
                new Question(95, 27, "Comment mettre à jour mes coordonnées bancaires ?",
                    0, "FR", 0),
                new Question(96, 27, "Comment mettre à jour le pays d'expatriation ?",
                    1, "FR", 0),
                new Question(97, 30, "Comment puis-je préparer mes déplacements ?",
                    1, "FR", 0),
                new Question(98, 31, "J'ai démissionné, comment continuer à bénéficier de ma mutuelle ?",
                    0, "FR", 0)
            };
            // Hands all 97 questions to the question repository in a single awaited call.
            // FeedDatabase starts the answers only after this has completed.
            await _repositoryFactory.GetQuestionRepository().InsertOrReplaceItemsAsync(liste);
        }

        /// <summary>
        /// Builds answers whose wording partly depends on one stored boolean, then passes them to
        /// the answer repository. The interpolated strings are evaluated while the list is being
        /// built, so the repository receives finished text, not a template. If the preference later
        /// changes, text already stored keeps the old wording until this method runs again.
        /// </summary>
        public static async Task FeedAnswers()
        {
            // Reads a boolean through Xamarin.Essentials Preferences under the key msx; if nothing
            // has been saved under that key, the default false is returned. It is read once and
            // used by nine answers: 3, 5, 6, 7, 14, 26, 28, 33 and 79. In answer 6, for instance,
            // true yields "via" followed by a coloured Ma Messagerie span, and false yields "par"
            // followed by a coloured email span. In answers 26, 28 and 33 the true branch also
            // names further contact channels.
            bool isMsxAvailable = Preferences.Get("msx", false);
            // Each answer holds an id, a question id, the text, a language, and an optional
            // string. In every entry the first two numbers are equal, so answer n belongs to
            // question n and shares its language; like the questions, no answer uses id 89. The
            // optional string is either a short key such as sendDocument, account, eservices,
            // contact or useful, or a full web address, and some entries leave it out. The texts
            // embed HTML markup, such as br tags and bold font spans, plus non-breaking spaces, so
            // whatever displays them receives markup rather than plain text.
            List<Answer> liste = new List<Answer>
            {
                new Answer(1, 1, "Il s'agit de techniques médicales alternatives (ostéopathe, acupuncteur, chiropracteur, etc), dont la plupart ne sont pas remboursées par la Sécurité sociale." +
                                 " Consultez le tableau de garanties de votre livret d'accueil disponible dans la rubrique 'documents' de l'appli mobile ou sur l'Extranet Assuré. " +
                                 "Si vos garanties ne sont pas accessibles sur votre Extranet Assuré, nous vous invitons à vous rapprocher de votre employeur qui pourra vous remettre la plaquette des garanties inscrites à votre contrat.",
                    "FR"),
                new Answer(2, 2, "La consultation de vos garanties est possible à partir de votre Extranet Assuré dans la rubrique 'Garanties' ou 'Mes documents contractuels'. " +
                                 "Si vos garanties ne sont pas accessibles sur votre Extranet Assuré, nous vous invitons à vous rapprocher de votre employeur qui pourra vous " +
                                 "remettre la plaquette des garanties inscrites à votre contrat.",
                    "FR"),
                new Answer(3, 3, $"Pour obtenir un remboursement de frais optique ou dentaire, suivez, selon le cas, l'une de ces procédures : <br/>- Si vous bénéficiez de la télétransmission," +
                                 $" adressez-nous uniquement la facture de l'opticien ou du dentiste. <br/>- Si vous ne bénéficiez pas de la télétransmission, adressez-nous le décompte de la Sécurité sociale" +
                                 $" et la facture correspondante (décompte + facture). <br/>- Si vous bénéficiez d'une première mutuelle autre que QUALAREL, adressez-nous le décompte de remboursement de celle-ci. " +
                                 $"<br/>Vous pouvez nous transmette vos documents (décomptes CPAM, factures) {(isMsxAvailable ? "depuis <b><font color='#6f1d81'>Ma Messagerie</font></b>" : "par <b><font color='#6f1d81'>email</font></b>")}." +
                                 $" N'oubliez pas de préciser votre numéro d'adhérent et/ou votre numéro de Sécurité sociale.",
                    "FR", "sendDocument"),
                new Answer(4, 4, "Si vous bénéficiez de la télétransmission : Nous vous remboursons en moyenne sous un délai de 4 jours ouvrés. <br/>Si vous ne bénéficiez pas" +
                                 " de la télétransmission : Nous remboursons en moyenne sous un délai de 15 jours à réception des éléments si votre dossier est complet.",
                    "FR"),
                new Answer(5, 5, $"Pour obtenir un remboursement de frais de santé, vous devez, selon le cas suivre l'une de ces procédures : <br/>- Si vous bénéficiez de la télétransmission (Noémie)," +
                                 $" votre Caisse Primaire d'Assurance Maladie nous transmet directement les informations concernant vos dépenses de Santé et nous procédons au remboursement." +
                                 $" <br/>- Si vous ne bénéficiez pas de la télétransmission, adressez-nous le décompte de la Sécurité sociale. <br/>- Si vous bénéficiez d'une première" +
                                 $" mutuelle autre que QUALAREL, adressez-nous le décompte de remboursement de celle-ci. " +
                                 $"Vous pouvez nous transmette vos documents (décomptes CPAM, factures) {(isMsxAvailable ? "depuis <b><font color='#6f1d81'>Ma Messagerie</font></b>" : "par <b><font color='#6f1d81'>email</font></b>")}. N'oubliez pas de préciser votre numéro d'adhérent et/ou votre numéro de Sécurité" +
                                 $" sociale.",
                    "FR", "sendDocument"),
                new Answer(6, 6, $"Envoyez directement vos documents depuis l'appli mobile, {(isMsxAvailable ? "via <b><font color='#6f1d81'>Ma Messagerie</font></b>" : "par <b><font color='#6f1d81'>email</font></b>")}.",
                    "FR", "sendDocument"),
                new Answer(7, 7, $"Adressez-nous la copie de l'attestation jointe à votre carte vitale : <br/>- {(isMsxAvailable ? "depuis <b><font color='#6f1d81'>Ma Messagerie</font></b>" : "par <b><font color='#6f1d81'>email</font></b>")}." +
                                 $" Attention : la connexion Noemie de vos bénéficiaires n'est pas automatique et dépend des conditions propres à chaque contrat. A réception " +
                                 $"de ces documents, le délai de mise en place de la CPAM est de 4 à 6 semaines. Consultez également votre livret d'accueil remis par votre" +
                                 $" employeur ou disponible sur votre Extranet Assuré.",
                    "FR", "sendDocument"),
                new Answer(8, 8, "Toute demande de remboursement pour des soins dont la date est supérieure à 2 ans ne pourra être traitée. En effet, l'article L114-1 du Code des assurances prévoit que " +
                                "« Toute action dérivant d’un contrat d’assurances est prescrite pour 2 ans à compter de l'événement qui y donne naissance ».",
                    "FR"),
                new Answer(9, 9, $"Les demandes de Prise en charge hospitalière peuvent être faites directement sur votre <b><font color='#6f1d81'>application mobile</font></b>," +
                                 $" via votre extranet assuré ou par téléphone en contactant le Service clients. Afin de réaliser votre demande de prise en " +
                                 $"charge hospitalière, nous devez nous communiquer : <br/>- le numéro finess de l'établissement hospitalier. <br/>- le nom de l'établissement" +
                                 $" hospitalier, <br/>- le nom de la personne hospitalisée, <br/>- la date d'entrée, <br/>- le numéro de fax de l'établissement. <br/>La prise en" +
                                 $" charge sera adressée par fax à l'établissement hospitalier dans un délai maximum de 72h ouvrées. Une copie vous sera adressée par email." +
                                 $" Si la personne hospitalisée a une 1ère mutuelle autre que QUALAREL, rapprochez-vous de celle-ci pour effectuer la prise en charge. QUALAREL" +
                                 $" ne peut intervenir en premier lieu.",
                    "FR", "sendDocument"),
                new Answer(10, 10, "Le système de \u00A0télétransmission Noémie \u00A0est un échange d'information automatisé entre les Caisses d’Assurance Maladie (CPAM) et QUALAREL." +
                                 " Il permet d'assurer des remboursements de frais médicaux rapidement puisque les décomptes de l'Assurance Maladie nous sont transmis directement : " +
                                 "vous n'avez plus besoin de nous les envoyer.",
                    "FR"),
                new Answer(11, 11, $"Retrouvez toutes nos coordonnées sur <b><font color='#6f1d81'>l'appli mobile</font></b>, sur votre Extranet Assuré ou au dos de votre carte de Tiers " +
                                 $"Payant. Pour toute correspondance, n'oubliez pas de préciser votre numéro d'adhérent.",
                    "FR", "sendDocument"),
                new Answer(12, 12, "Si vous souhaitez ajouter ou retirer un bénéficiaire et si votre contrat le permet, remplissez un Bulletin Individuel d'Affiliation et adressez-le à votre employeur.",
                    "FR"),
                new Answer(13, 13, "Tout assuré hormis : <br/>- Les enfants étudiants inscrits à un regime de Sécurité sociale étudiant <br/>- Les bénéficiaires ou ayants-droit disposant d'une première mutuelle (autre que QUALAREL).",
                    "FR"),
                new Answer(14, 14, $"Deux possibilités : <br/>- QUALAREL est votre mutuelle principale (première mutuelle) : Adressez-nous l'attestation de votre carte vitale {(isMsxAvailable ? "via <b><font color='#6f1d81'>Ma Messagerie</font></b>" : "par <b><font color='#6f1d81'>email</font></b>")}, votre Extranet Assuré, par email ou courrier, en précisant l'objet de votre demande ainsi que votre n° d'adhérent" +
                                 $" <br/>- QUALAREL n'est pas votre mutuelle principale (vous avez une autre première mutuelle) : Demandez la déconnexion à votre mutuelle principale.",
                    "FR", "sendDocument"),
                new Answer(15, 15, "Nous acceptons de procéder au remboursement sur présentation d'une facture originale ou d'une copie. A l'exception des actes non pris en charge par" +
                                 " la Sécurité sociale d'un montant unitaire supérieur à 100 euros. Dans ce cas, vous devez nous adresser par courrier, l'original de la facture acquittée.",
                    "FR"),
                new Answer(16, 16, "Vous pouvez vérifier cette information sur votre <b><font color='#6f1d81'>appli mobile</font></b> ou via l'Extranet Assuré à la rubrique Mon Compte / Détail d'adhésion . " +
                                 "Cette information apparaît également sur vos décomptes de remboursement Sécurité sociale avec la mention : « ce décompte a été transmis à votre organisme complémentaire QUALAREL ». " +
                                 "Si vous ne recevez pas de décompte papier de la part de la CPAM, cette information est disponible sur votre compte assuré sur www.ameli.fr .",
                    "FR", "account"),
                new Answer(17, 17, "Un devis établi par un professionnel de santé nous permet de vous indiquer le montant qui vous sera remboursé si vous faites réaliser les actes décrits dans celui-ci. " +
                                 "La prise en charge elle, vous accorde une dispense d'avance du montant des frais que nous prenons en charge. Vous pouvez effectuer " +
                                 "plusieurs devis pour un même soin, notamment pour comparer les coûts, en revanche, il ne vous sera accordé qu'une seule prise en charge.",
                    "FR"),
                new Answer(18, 18, "Vérifiez la raison pour laquelle la télétransmission ne fonctionne pas sur votre Extranet Assuré à la rubrique Détail adhésion . " +
                                 "Le cas le plus fréquent est le chevauchement de mutuelle : une ancienne mutuelle n'a pas arrêté la télétransmission. Vous devez " +
                                 "vous rapprocher de votre ancienne mutuelle pour demander l'arrêt de la liaison automatique (réalisé sous un délai de 10 jours ouvrés). " +
                                 "Ce délai expiré, vous pourrez alors effectuer votre demande de connexion Noémie avec QUALAREL.",
                    "FR"),
                new Answer(19, 19, "Pour consulter et télécharger vos décomptes directement sur votre appli mobile ou via votre Extranet Assuré et être alerté des nouveaux remboursements, " +
                                 "souscrivez gratuitement aux services 'E-relevé' et 'Alerte email', depuis le menu 'Mon compte' rubrique '<b><font color='#6f1d81'>Inscription aux e-services</font></b>'.",
                    "FR", "eservices"),
                new Answer(20, 20, "Vous devez contacter votre service de Ressources Humaines pour connaître les modalités.",
                    "FR"),
                new Answer(21, 21, "Les réseaux Itelis, Santéclair, Viamédis vous permettent de bénéficier de tarifs négociés en Optique, Dentaire et Audioprothèse et de maîtriser ainsi votre reste à charge. " +
                                 "Comment savoir si je bénéficie du réseau ? Sur votre carte de Tiers Payant, vous trouverez la notion du réseau dont vous bénéficiez, si c'est le cas. " +
                                 "Comment trouver un professionnel de santé ? Via la <b><font color='#6f1d81'>géolocalisation de praticiens</font></b> disponible sur l'appli mobile ou via votre Extranet Assuré.",
                    "FR", "findDoctor"),
                new Answer(22, 22, $"Pour accéder à la liste des professionnels de santé du réseau de soin dont vous bénéficiez (dentiste, opticien, pharmacien ...) " +
                                 $"rendez vous à la rurbrique '<b><font color='#6f1d81'>Trouver un praticien</font></b>'. Vous accéderez à l'outil de géolocalisation pour " +
                                 $"connaître la liste des professionnels de santé proche de chez vous.",
                    "FR", "findDoctor"),
                new Answer(23, 23, $"Ce service vous dispense de faire l'avance de frais dans le cadre du respect du parcours de soins. Pour les frais de santé : Les professionnels de santé, signataires" +
                                 $" de la convention, sont réglés directement à hauteur du montant des garanties du contrat pour les postes suivants (en fonction de votre contrat) : <br/>- " +
                                 $"Les pharmaciens <br/>- Les laboratoires <br/>- Les radiologues <br/>- Les soins externes <br/>- Les auxiliaires médicaux (infimier(es), kinésithérapeutes ...) <br/>Pour les" +
                                 $" frais optiques et dentaires : Le tiers payant optique et dentaire fonctionne exclusivement chez les partenaires du réseau mentionné sur votre carte de Tiers payant" +
                                 $" (lorsque vous bénéficiez d'un réseau). En respectant ce parcours, nous nous engageons sur le montant couvert par votre contrat et précisons l'éventuel reste à " +
                                 $"charge que vous devrez régler à votre opticien ou dentiste.",
                    "FR"),
                new Answer(24, 24, "Depuis le 1er juillet 2005, un parcours de soins est mis en place pour les plus de 16 ans. Vous choisissez un médecin (généraliste ou spécialiste) que vous devrez toujours" +
                                 " consulter en premier. Il devient votre « médecin traitant » et coordonne votre suivi médical : <br/>- Consultations, <br/>- Orientation vers des spécialistes si besoin, <br/>" +
                                 "- Suivi du dossier médical, <br/>- Suivi des actes de prévention. <br/>Ce parcours de soins limite les consultations inutiles ou les doublons d’examens ou de médicaments. " +
                                 "Il vous permet aussi d’être mieux remboursé par la Sécurité sociale. En cas de non-respect du parcours de soins, vous serez en effet pénalisé. Les exceptions" +
                                 " Certains médecins peuvent être consultés directement : les chirurgiens-dentistes, gynécologues, ophtalmologues et stomatologues ainsi que les psychiatres et neuropsychiatres" +
                                 " pour les moins de 26 ans et tous les médecins en cas d’urgence et d'éloignement.",
                    "FR"),
                new Answer(25, 25, "Nous vous invitons à vous rapprocher de votre service ressources humaines qui pourra vous communiquer le document.",
                    "FR"),
                new Answer(26, 26, $"Pour savoir si le dépassement d'honoraires est pris en charge, adressez-nous le devis détaillé par acte (comprenant la base de remboursement de la Sécurité Sociale) " +
                                 $"{(isMsxAvailable ? $"depuis <b><font color='#6f1d81'>Ma Messagerie</font></b> de votre Extranet Assuré, par email" : "par <b><font color='#6f1d81'>email</font></b>")} ou courrier en précisant l'objet de la demande et votre numéro d'adhérent. " +
                                 $"Vous recevez une réponse sous 48h à réception de la demande.", "FR", "sendDocument"),
                new Answer(27, 27, "L’attestation Vitale est l'attestation Sécurité sociale qui accompagne votre carte Vitale. Il est possible de demander un double de cette attestation sur le site www.ameli.fr / Compte assurés / Vos demandes. " +
                                 "La demande est traitée par la Sécurité sociale dans un délai de 3 jours et l’attestation est adressée à votre domicile.",
                    "FR"),
                new Answer(28, 28, $"Vous pouvez nous faire parvenir vos devis {(isMsxAvailable ? $"depuis <b><font color='#6f1d81'>Ma Messagerie</font></b>, via votre Extranet Assuré, par email" : "via votre Extranet Assuré, par <b><font color='#6f1d81'>email</font></b>")} ou par courrier à l'adresse mentionnée dans" +
                                 $" la rubrique contact.",
                    "FR", "sendDocument"),
                new Answer(29, 29, $"Si vous êtes inscrit au service 'alerte email', vous recevez un email à chaque nouveau remboursement effectué. Pour vous inscrire, cliquez<b><font color='#6f1d81'>ici</font></b>." +
                                 $" Si vous êtes inscrit au service 'e-relevé', vous recevez un email vous indiquant la disponibilité de vos relevés mensuels sur votre espace assuré. " +
                                 $"Sinon vous devez attendre de recevoir votre décompte papier,", "FR", "eservices"),
                new Answer(30, 30, "Votre complémentaire santé vous accompagne à l'étranger, à l'exception des frais de rapatriement. En cas de soins médicaux urgents et imprévus pendant votre séjour, " +
                                 "vous devrez régler les frais sur place. Pensez à conserver toutes les factures et les justificatifs de paiement. Pour obtenir le remboursement des frais " +
                                 "engagés, vous devez transmettre à votre Caisse Primaire d'Assurance Maladie les factures acquitées. A réception du décompte de la CPAM, vous nous transmettez" +
                                 " les justificatifs (décompte CPAM et factures). Nous vous rembourserons le complément dans la limite des garanties prévues à votre contrat.",
                    "FR"),
                new Answer(31, 31, "Pour la plupart des soins, la Sécurité sociale ne couvre qu'une partie de vos dépenses de santé. La somme qui reste à votre charge est ainsi appelée 'reste à charge'. " +
                                 "Ce reste à charge englobe : <br/>- Le ticket modérateur ( = base de remboursement de la Sécurité sociale moins montant remboursement Sécurité sociale effectué), <br/>" +
                                 "- La participation forfaitaire de 1€ sur chaque acte médical, <br/>- Les éventuels dépassements d'honoraires pratiqués par votre praticien.",
                    "FR"),
                new Answer(32, 32, "Si votre contrat prévoit le choix d'options, vous devez vous rapprocher de votre employeur afin de connaître les modalités liées à un ajout / suppression d'option.",
                    "FR"),
                new Answer(33, 33, $"Vous pouvez nous faire part de vos nouvelles coordonnées bancaires {(isMsxAvailable ? $"via <b><font color='#6f1d81'>Ma Messagerie</font></b> de l'appli mobile ou de l'Extranet Assuré ou par email" : "via l'Extranet Assuré ou par <b><font color='#6f1d81'>email</font></b>")}.",
                    "FR", "sendDocument"), 
                new Answer(34, 34, $"Sur l'appli mobile ou via votre Extranet Assuré, dans la rubrique '<b><font color='#6f1d81'>Coordonnées</font></b>', vous pourrez mettre à jour votre adresse postale.",
                    "FR", "account"),
                new Answer(35, 35, $"Sur la page d'accueil de l'Espace Client, la rubrique 'Gérer mon profil' en haut de l'écran, vous permet de mettre à jour votre adresse email ainsi que votre mot de passe." +
                                 $" Vous recevrez alors un email de confirmation à votre nouvelle adresse afin de valider la mise à jour.",
                    "FR"),
                new Answer(36, 36, "Sur la page d'accueil de l'Espace Client, la rubrique 'Gérer mon profil' en haut de l'écran, vous permet de <b><font color='#6f1d81'>personnaliser votre mot de passe de" +
                                 " connexion</font></b>. Vous recevrez alors un email de confirmation afin de valider la mise à jour.",
                    "FR", "editpassword"),
                new Answer(37, 37, $"Vous pouvez demander un certificat d'affiliation ou de radiation au format pdf, depuis <b><font color='#6f1d81'>l'appli mobile</font></b> ou via l'Extranet Assuré ou en " +
                                 $"contactant le Service Clients.",
                    "FR", "membership"),
                new Answer(38, 38, $"Vous pouvez demander la réédition de celle-ci sur <b><font color='#6f1d81'>l'appli mobile</font></b> ou via L'Extranet Assuré. Attention, le nombre de rééditions est limité à 3 par an.",
                    "FR", "tpCard"),
                new Answer(39, 39, $"Faites-nous parvenir une\u00A0copie de votre attestation Vitale, sur laquelle figure la composition de votre famille et les coordonnées de votre nouvelle caisse. Une" +
                                 $" fois les informations de votre compte mises à jour, vous recevrez une nouvelle carte de tiers payant (si votre contrat le prévoit).",
                    "FR"),
                new Answer(40, 40, $"Les formats des documents acceptés sont .pdf, .doc, .jpg, .ppt, bmp, .txt, .xls. De plus, la taille ne doit pas dépasser 2 MO. Vous devez déposer à nouveau le fichier en respectant " +
                                 $"le format et la taille. Si malgré cela, l'anomalie persiste, nous vous invitons à nous contacter par téléphone en effectuant le choix n° 2 « Extranet » sur le serveur vocal," +
                                 $" afin qu'un conseiller spécialisé puisse effectuer une analyse complèmentaire en ligne indispensable à la résolution du dysfonctionnement,",
                    "FR"),
                new Answer(41, 41, $"Les décomptes disponibles au téléchargement nécessitent la dernière version d'Acrobat Reader.", "FR"),
                new Answer(42, 42, $"Vous pouvez télécharger une attestation de droits en vous connectant à votre compte Ameli.fr rubrique 'Mes demandes'.", "FR"),
                new Answer(43, 43, $"Les auxiliaires médicaux sont des kinésithérapeutes, infirmiers, podologues, orthophonistes, orthoptistes.\u00A0", "FR"),
                new Answer(44, 44, $"Restant dû après le remboursement de la Sécurité sociale (hors dépassements d’honoraires, franchise \u00A0et pénalités) sur le tarif négocié entre la Sécurité sociale et le praticien.", "FR"),
                new Answer(45, 45, $"Le contrat responsable a été mis en place pour inciter les assurés à suivre le parcours de soins coordonné.\u00A0 Il vous garantit la meilleure couverture de dépenses" +
                                 $" possible et limite les dépenses inutiles.", "FR"),
                new Answer(46, 46, $"Consultez le site de l’assurance maladie <b><font color='#6f1d81'>Annuaire santé Ameli</font></b> où vous pourrez rechercher votre praticien. Le site détaille ses tarifs " +
                                 $"et précise s’il est adhérent au CAS.", 
                    "FR", "http://annuairesante.ameli.fr/"),
                new Answer(47, 47, $"Le remboursement des forfaits journaliers hospitaliers n'est plus limité dans la durée. Les garanties des équipements optiques (monture et verres)" +
                                   $" sont encadrées avec une limitation d’un équipement tous les deux ans pour les adultes (tous les ans si changement de dioptrie) et" +
                                   $" tous les ans pour les mineurs. Si votre médecin est adhérent au CAS, vous serez mieux remboursé par la Sécurité sociale et votre " +
                                   $"complémentaire santé,", "FR"),
                new Answer(48, 48, $"D'abord, vous serez mieux remboursé par la Sécurité sociale (base de remboursement plus élevée). Ensuite, le médecin s’engage à limiter ses dépassements d’honoraires sur l’année." +
                                 $" Ceux-ci seront pris en charge par votre complémentaire santé, dans la limite des garanties prévues au contrat.", "FR"),
                new Answer(49, 49, $"Au travers du CAS, le praticien s’engage à ne pas augmenter ses tarifs et modérer ses dépassements d’honoraires.", "FR"),
                new Answer(50, 50,
                    "On average, your claims are processed within 5 working days after receipt. However, the date of payment reception may vary depending on your bank.", "EN"),
                new Answer(51, 51,
                    "To be reimbursed, here is the process: <br/>- If you’re a CFE affiliate or insured on a 1st Euro contract, please send your claims directly to us. <br/>" +
                    "- If you’re insured by the French Social security, please send us their statements. <br/>- If you’re insured under another healthcare plan, please send us the corresponding statements." +
                    " <br/>-You can submit your documents (claims, statements) online directly <b><font color='#6f1d81'>here</font></b>. <br/>Please remember to put your plan ID number or French Social security number.",
                    "EN", "sendDocument"),
                new Answer(52, 52,
                    "In order to know whether overrun fee are covered, please send us a detailed estimate (with the Social Security Reimbursement Base for all medical acts in France)" +
                    " via extranet using the contact form, via e-mail or by post. Please remember to put your plan ID number and the subject of your request.", "EN"),
                new Answer(53, 53, "QUALAREL acts as a single desk. Therefore, we receive all claims and process them with the CFE and then reimburse both shares.", "EN"),
                new Answer(54, 54,
                    "If you are registered for the service \"email alert\", you will receive an e-mail for each new reimbursement. To register, <b><font color='#6f1d81'>click here</font></b>.If you are registered " +
                    "for the service \"e-statement\", you will receive an e-mail stating the availability of your monthly statements on your Customer space.Otherwise you have to wait to receive your paper statement.",
                    "EN", "eservices"),
                new Answer(55, 55, $"You can contact us directly <b><font color='#6f1d81'>here</font></b>.", "EN", "sendDocument"),
                new Answer(56, 56,
                    "On the home page of your customer area , under \"Manage my profile\" you will be able to update your e-mail address and your password <b><font color='#6f1d81'>clicking here</font></b>." +
                    " <br/>You will receive a confirmation e-mail to your new address to confirm the change.",
                    "EN", "https://extranet.example/fr/mon-compte/coordonnes"),
                new Answer(57, 57,
                    $"You can edit your information by\u00A0\u00A0<b><font color='#6f1d81'>clicking here</font></b>.", "EN", "account"),
                new Answer(58, 58,
                    $"You can edit the password of your customer space by\u00A0\u00A0<b><font color='#6f1d81'>clicking here</font></b>.", "EN", "account"),
                new Answer(59, 59, $"Please find all our information <b><font color='#6f1d81'>here</font></b>. <br/>For all requests, please remember to specify your ID number.", "EN", "contact"),
                new Answer(60, 60,
                    $"Be informed of the status of your reimbursements by email and consult your statements on your customer space. <br/>To qualify for either of these services , " +
                    $"please register <b><font color='#6f1d81'>here</font></b>", "EN", "eservices"), 
                new Answer(61, 61,
                    $"You can consult your table of benefits on your Customer Space in the My Account/Contractual Documents tab. <br/>In case it was not available online, please contact" +
                    $" your employer.", "EN"),
                new Answer(62, 62,
                    $"Available statements require the latest version of Acrobat Reader, downloadable\u00A0\u00A0<b><font color='#6f1d81'>here</font></b>.", "EN", "estatements"),
                new Answer(63, 63,
                    $"In order to send a letter of guarantee, please provide us with the following information: <br/>- The Finess number for a hospitalization in France, which you can find by clicking" +
                    $" <b><font color='#6f1d81'>here</font></b><br/>- The name and adress of the Hospital <br/>- The name of the patient <br/>- The date of admission <br/>- The fax number and email address" +
                    $" of the hospital <br/>Your request will be processed within 72 working hours after we receive it and a letter of guarantee will be sent either by fax or email." +
                    $" A copy can be provided upon request. <br/>*** If the patient is insured under another healthcare plan, QUALAREL won’t be able to issue a letter of guarantee. <br/>This information is available on your customer space on your account on the tab \"beneficiary\"",
                    "EN", "https://extranet.example/fr/demarches/pec-hospi"), 
                new Answer(64, 64, $"You can send us your quotes from your customer space by\u00A0clicking <b><font color='#6f1d81'>here</font></b>.", "EN", "sendDocument"), 
                new Answer(65, 65,
                    $"By sending us your estimate, we can inform you beforehand of the amount reimbursed if you chose to follow through with those treatments. <br/>You can submit different estimates" +
                    $" for the same act as they can allow you to compare the prices. <br/>A letter of guarantee is delivered so that you won't have to advance the expenses covered by QUALAREL.",
                    "EN"),
                new Answer(66, 66, $"The Noemie teletransmission system is an automated exchange of information. <br/>As an expatriate, this system is only available between the CFE and QUALAREL. " +
                                 $"<br/>A faster reimbursement of medical claims is then available as the CFE statements are directly sent to us : you don't have to submit them to us.", "EN"),
                new Answer(67, 67, $"As an expatriate or detached staff, no card is delivered for your outpatient care.", "EN"),
                new Answer(68, 68, $"If your contract allows it, please contact your employer to add or withdraw a beneficiary from your plan.", "EN"),
                new Answer(69, 69, $"Please contact your employer to find out more about how to add or change your option.", "EN"),
                new Answer(70, 70,
                    $"Update your bank details by clicking here\u00A0clicking <b><font color='#6f1d81'>here</font></b>.", "EN", "sendDocument"),
                new Answer(71, 71,
                    $"To update your country of expatriation, please click\u00A0<b><font color='#6f1d81'>here</font></b>.", "EN", "sendDocument"),
                new Answer(72, 72,
                    $"We listed some websites that will help you prepare for your travel. You can find it by\u00A0clicking <b><font color='#6f1d81'>here</font></b>.", "EN", "useful"),
                new Answer(73, 73,
                    $"To continue to be covered abroad, please contact us at +33 1 00 00 00 00\u00A0", "EN"),


                /****** FRENCH ANSWERS*******/

                new Answer(74, 74,
                    $"Nous vous remboursons en moyenne sous un délai de 5 jours ouvrés à réception de votre dossier complet." +
                    $" Attention, la réception du virement sur votre compte dépend de votre organisme bancaire.", "FR"),
                new Answer(75, 75,
                    $"Pour obtenir un remboursement de frais de santé, vous devez, selon le cas suivre l'une de ces procédures : <br/>- Si vous êtes assurés CFE ou au 1er€, adressez-nous vos factures. " +
                    $"<br/>- Si vous êtes assurés à la Sécurité sociale, adressez-nous le décompte de la Sécurité sociale.<br/>- Si vous bénéficiez d'une première mutuelle autre que QUALAREL," +
                    $" adressez-nous le décompte de remboursement de celle-ci. <br/>Vous pouvez nous transmette vos documents (factures,décomptes CPAM) depuis le" +
                    $" <b><font color='#6f1d81'>formulaire de contact</font></b>.<br/>N'oubliez pas de préciser votre numéro d'adhérent et/ou votre numéro de Sécurité sociale.", "FR", "sendDocument"),
                new Answer(76, 76,
                    $"Afin de savoir si le dépassement d'honoraire est pris en charge, vous devez nous envoyer le devis détaillé par acte (comprenant la base de remboursement" +
                    $" de la Sécurité Sociale pour les soins effectués en France) par extranet via le formulaire de contact, par mail ou courrier en précisant l'objet de la demande, le numéro d'adhérent.",
                    "FR"),
                new Answer(77, 77,
                    $"Dans le cadre du guichet unique, QUALAREL est le seul interlocuteur. QUALAREL reçoit les demandes de remboursements, les traite avec la CFE et envoie un seul et unique" +
                    $" remboursement correspondant aux 2 parts (CFE+mutuelle).",
                    "FR"),
                new Answer(78, 78,
                    $"Si vous êtes inscrit au service \"alerte email\", vous recevez un email à chaque nouveau remboursement effectué. Pour vous inscrire, <b><font color='#6f1d81'>cliquez ici</font></b>. <br /> " +
                    $"Si vous êtes inscrit au service \"e - relevé\", vous recevez un email vous indiquant la disponibilité de vos relevés mensuels sur votre espace assuré. <br /> " +
                    $"Sinon vous devez attendre de recevoir votre décompte papier.",
                    "FR", "eservices"),
                new Answer(79, 79,
                    $"Vous avez la possibilité de nous contacter directement {(isMsxAvailable ? "via <b><font color='#6f1d81'>Ma Messagerie</font></b>" : "par <b><font color='#6f1d81'>email</font></b>")}.",
                    "FR", "sendDocument"),
                new Answer(80, 80,
                    $"Vous pouvez modifier depuis la page d'accueil de l'Espace Client, vous trouverez la rubrique \" Gérer mon profil \" où vous pourrez mettre à jour votre adresse" +
                    $" email ainsi que votre mot de passe en cliquant <b><font color='#6f1d81'>ici</font></b>. <br /> " +
                    $"Vous recevrez alors un e-mail de confirmation à votre nouvelle adresse afin de valider la modification.",
                    "FR", "https://extranet.example/fr/mon-compte/coordonnes"),
                new Answer(81, 81,
                    $"Vous pouvez modifier vos coordonnées en\u00A0cliquant <b><font color='#6f1d81'>ici</font></b>.",
                    "FR", "account"),
                new Answer(82, 82,
                    $"Vous pouvez modifier votre mot de passe de connexion à votre espace client en\u00A0cliquant <b><font color='#6f1d81'>ici</font></b>.",
                    "FR", "account"),
                new Answer(83, 83,
                    $"Retrouver toutes nos coordonées <b><font color='#6f1d81'>ici</font></b>.<br /> Pour toute correspondance, n'oubliez pas de préciser votre numéro d'adhérent.",
                    "FR", "contact"),
                new Answer(84, 84,
                    $"Vous avez la possibilité d'ête informé de vos remboursements par mail et de consulter vos relevés mensuels depuis votre espace client. <br /> " +
                    $"Pour bénéficier de l'un ou l'autre de ces services, inscrivez vous <b><font color='#6f1d81'>ici</font></b>.",
                    "FR", "eservices"),
                new Answer(85, 85,
                    $"La consultation de vos garanties est possible à partir de votre espace client dans la rubrique Mon compte/Documents contractuels. <br /> " +
                    $"Dans le cas où vos garanties ne sont pas accessibles sur votre espace client, nous vous invitons à vous rapprocher de votre employeur qui pourra vous " +
                    $"remettre la plaquette des garanties inscrites à votre contrat.",
                    "FR"),
                new Answer(86, 86,
                    $"Les décomptes disponibles au téléchargement nécessitent la dernière version d'Acrobat Reader disponible <b><font color='#6f1d81'>ici</font></b>.",
                    "FR", "estatements"),
                new Answer(87, 87,
                    $"Afin d'établir un accord de prise en charge hospitalière, nous vous remercions de nous communiquer : <br /> " +
                    $"-pour une hospitalisation en France, le numéro finess de votre établissement hospitalier. Pour retrouver le n° finess, cliquez <b><font color='#6f1d81'>ici</font></b>.<br /> " +
                    $"-le nom et l'adresse exacte de l'établissement hospitalier,<br /> -le nom de la personne hospitalisée, <br /> -la date d'entrée, <br /> -le numéro de fax" +
                    $" de l'établissement ou l'adresse mail. <br /> Votre demande sera traitée sous un délai maximum de 72h ouvrées, avec un envoi par fax ou par mail" +
                    $" à l'établissement hospitalier, et sur demande, une copie pourra vous être adressée par mail. <br /> " +
                    $"***Si la personne hospitalisée a une autre 1ère mutuelle, l'adhérent doit se rapprocher de sa 1ère mutuelle pour faire la demande de prise en charge, " +
                    $"QUALAREL ne pouvant intervenir en premier lieu. <br /> Cette information est disponible sur votre espace assuré depuis votre compte sur le pavé \"bénéficiaire\".",
                    "FR", "https://extranet.example/fr/demarches/pec-hospi"),
                new Answer(88, 88,
                    $"Vous pouvez nous faire parvenir vos devis depuis votre espace client en\u00A0cliquant <b><font color='#6f1d81'>ici</font></b>.",
                    "FR", "sendDocument"),
                new Answer(90, 90,
                    $"Un devis établi par un professionnel de santé nous permet de vous indiquer le montant qui vous serait remboursé si vous faites réaliser les actes décrits dans celui-ci. <br /> " +
                    $"La prise en charge elle, accorde une dispense d'avance de frais de la part que nous prenons en charge. <br /> " +
                    $"Vous pouvez effectuer plusieurs devis pour un même soin, notamment pour comparer les coûts.",
                    "FR"),
                new Answer(91, 91,
                    $"Le système de télétransmission Noémie est un échange d’informations automatisé. <br /> " +
                    $"En tant qu'expatrié, Noémie est possible seulement entre la CFE et QUALAREL. <br /> " +
                    $"Il permet d'assurer des remboursements de frais médicaux rapidement puisque les décomptes de la CFE nous sont transmis directement : vous n'avez pas besoin" +
                    $" de nous les envoyer.",
                    "FR"),
                new Answer(92, 92,
                    $"En tant qu'expatrié / détaché, vous ne bénéficiez pas de carte de tiers payant pour les soins médicaux en ambulatoire.",
                    "FR"),
                new Answer(93, 93,
                    $"Si vous souhaitez ajouter ou retirer un bénéficiaire et si votre contrat le permet, contactez votre employeur.",
                    "FR"),
                new Answer(94, 94,
                    $"Vous devez vous rapprocher de votre employeur afin de connaître les modalités liées à un ajout/modification d'option.",
                    "FR"),
                new Answer(95, 95,
                    $"Vous pouvez nous faire part de vos nouvelles coordonnées bancaires en\u00A0cliquant <b><font color='#6f1d81'>ici</font></b>.",
                    "FR", "sendDocument"),
                new Answer(96, 96,
                    $"Vous pouvez mettre à jour votre pays d'expatriation en cliquant\u00A0<b><font color='#6f1d81'>ici</font></b>.",
                    "FR", "sendDocument"),
                new Answer(97, 97,
                    $"Pour préparer vos voyages, nous vous invitons à consulter les sites en\u00A0cliquant <b><font color='#6f1d81'>ici</font></b>.",
                    "FR", "useful"),
                new Answer(98, 98,
                    $"Si vous souhaitez bénéficier d'une couverture Frais de santé QUALAREL en complément de la Sécurité sociale dès votre retour en France," +
                    $" contactez notre service dédié au 0800 000 000 ou remplissez le formulaire de contact\u00A0disponible <b><font color='#6f1d81'>ici</font></b>.<br /> " +
                    $"Si vous souhaitez bénéficier d'une couverture Frais de santé à l'étranger, contacter le 00 33 1 00 00 00 00",
                    "FR", "sendDocument")
            };
            // Hands the finished answers to the answer repository in one awaited call. By this
            // point every conditional has already been resolved into plain strings.
            await _repositoryFactory.GetAnswerRepository().InsertOrReplaceItemsAsync(liste);
        }

        /// <summary>
        /// Builds the links between questions and passes them to their repository. Only question
        /// ids appear here, never section or answer ids. A question that should offer related
        /// questions therefore needs entries here, and the existing list records each link in both
        /// directions.
        /// </summary>
        public static async Task FeedAssociatedQuestions()
        {
            // Forty links, each an id followed by two question ids. Entries 21 to 40 repeat
            // entries 1 to 20 with the two ids swapped: entry 1 is (1, 2) and entry 21 is (2, 1),
            // so each pair is present both ways round. Entries 10 (12, 25) and 14 (25, 12) are
            // already each other's reverse, so their mirrors, 34 and 30, make each of those two
            // pairs appear twice under different ids. Question 6 appears in 16 of the 40 entries,
            // more than any other.
            List<AssociatedQuestion> liste = new List<AssociatedQuestion>
            {
                new AssociatedQuestion(1, 1, 2),
                new AssociatedQuestion(2, 1, 6),
                new AssociatedQuestion(3, 3, 6),
                new AssociatedQuestion(4, 5, 6),
                new AssociatedQuestion(5, 6, 11),
                new AssociatedQuestion(6, 7, 13),
                new AssociatedQuestion(7, 7, 6),
                new AssociatedQuestion(8, 7, 27),
                new AssociatedQuestion(9, 9, 11),
                new AssociatedQuestion(10, 12, 25),
                new AssociatedQuestion(11, 14, 6),
                new AssociatedQuestion(12, 15, 11),
                new AssociatedQuestion(13, 18, 13),
                new AssociatedQuestion(14, 25, 12),
                new AssociatedQuestion(15, 26, 6),
                new AssociatedQuestion(16, 28, 11),
                new AssociatedQuestion(17, 29, 19),
                new AssociatedQuestion(18, 30, 6),
                new AssociatedQuestion(19, 40, 11),
                new AssociatedQuestion(20, 47, 46),
                new AssociatedQuestion(21, 2, 1),
                new AssociatedQuestion(22, 6, 1),
                new AssociatedQuestion(23, 6, 3),
                new AssociatedQuestion(24, 6, 5),
                new AssociatedQuestion(25, 11, 6),
                new AssociatedQuestion(26, 13, 7),
                new AssociatedQuestion(27, 6, 7),
                new AssociatedQuestion(28, 27, 7),
                new AssociatedQuestion(29, 11, 9),
                new AssociatedQuestion(30, 25, 12),
                new AssociatedQuestion(31, 6, 14),
                new AssociatedQuestion(32, 11, 15),
                new AssociatedQuestion(33, 13, 18),
                new AssociatedQuestion(34, 12, 25),
                new AssociatedQuestion(35, 6, 26),
                new AssociatedQuestion(36, 11, 28),
                new AssociatedQuestion(37, 19, 29),
                new AssociatedQuestion(38, 6, 30),
                new AssociatedQuestion(39, 11, 40),
                new AssociatedQuestion(40, 46, 47)
            };
            // Hands the 40 links to their repository in one awaited call. This is the last step
            // that writes question ids.
            await _repositoryFactory.GetAssociatedQuestionRepository().InsertOrReplaceItemsAsync(liste);
        }

        /// <summary>
        /// Builds the country list and passes it to the country repository. Apart from the shared
        /// factory field, it has no link to the other lists.
        /// </summary>
        public static async Task FeedCountries()
        {
            // 242 countries with ids 1 to 242, numbered in the alphabetical order of their codes,
            // from AD at 1 to ZW at 242. Codes have two letters except UEM at 220, which has
            // three, so code length is not fixed. Names are French and upper case except entry 99,
            // which is mixed case. Some names contain commas, parentheses or, in entry 37, a
            // semicolon, which matters if names are ever split or written out as delimited text.
            List<Country> liste = new List<Country>
            {
                new Country(1, "AD", "ANDORRE"),
                new Country(2, "AE", "EMIRATS ARABES UNIS"),
                new Country(3, "AF", "AFGHANISTAN"),
                new Country(4, "AG", "ANTIGUA ET BARBUDA"),
                new Country(5, "AI", "ANGUILLA"),
                new Country(6, "AL", "ALBANIE"),
                new Country(7, "AM", "ARMENIE"),
                new Country(8, "AN", "ANTILLES NEERLANDAISES"),
                new Country(9, "AO", "ANGOLA"),
                new Country(10, "AQ", "ANTARTICQUE"),
                new Country(11, "AR", "ARGENTINE"),
                new Country(12, "AS", "SAMOA AMERICAINES"),
                new Country(13, "AT", "AUTRICHE"),
                new Country(14, "AU", "AUSTRALIE"),
                new Country(15, "AW", "ARUBA"),
                new Country(16, "AZ", "AZERBAIDJAN"),
                new Country(17, "BA", "BOSNIE-HERZEGOVINE"),
                new Country(18, "BB", "BARBADE"),
                new Country(19, "BD", "BANGLADESH"),
                new Country(20, "BE", "BELGIQUE"),
                new Country(21, "BF", "BURKINA FASO"),
                new Country(22, "BG", "BULGARIE"),
                new Country(23, "BH", "BAHREIN"),
                new Country(24, "BI", "BURUNDI"),
                new Country(25, "BJ", "BENIN"),
                new Country(26, "BM", "BERMUDES"),
                new Country(27, "BN", "BRUNEI DARUSSALAM"),
                new Country(28, "BO", "BOLIVIE"),
                new Country(29, "BR", "BRESIL"),
                new Country(30, "BS", "BAHAMAS"),
                new Country(31, "BT", "BHOUTAN ROYAUME DU BHOUTAN"),
                new Country(32, "BV", "BOUVET,ILES"),
                new Country(33, "BW", "BOTSWANA"),
                new Country(34, "BY", "BELARUS"),
                new Country(35, "BZ", "BELIZE"),
                new Country(36, "CA", "CANADA"),
                new Country(37, "CC", "COCOS(KEELING);ILES DES"),
                new Country(38, "CF", "CENTRAFRICAINE,REPUBLIQUE"),
                new Country(39, "CG", "CONGO"),
                new Country(40, "CH", "SUISSE"),
                new Country(41, "CI", "COTE D'IVOIRE"),
                new Country(42, "CK", "COOK,ILES"),
                new Country(43, "CL", "CHILI"),
                new Country(44, "CM", "CAMEROUN"),
                new Country(45, "CN", "CHINE"),
                new Country(46, "CO", "COLOMBIE"),
                new Country(47, "CR", "COSTA RICA"),
                new Country(48, "CU", "CUBA"),
                new Country(49, "CV", "CAP-VERT"),
                new Country(50, "CY", "CHYPRE"),
                new Country(51, "CZ", "REPUBLIQUE TCHEQUE"),
                new Country(52, "DE", "ALLEMAGNE"),
                new Country(53, "DJ", "DJIBOUTI"),
                new Country(54, "DK", "DANEMARK"),
                new Country(55, "DM", "DOMINIQUE-COMMONWEALTH DE LA"),
                new Country(56, "DO", "DOMINICAINE,REPUBLIQUE"),
                new Country(57, "DZ", "ALGERIE"),
                new Country(58, "EC", "EQUATEUR(REPUBLIQUE DE L')"),
                new Country(59, "EE", "ESTONIE"),
                new Country(60, "EG", "EGYPTE"),
                new Country(61, "EH", "SAHARA OCCIDENTAL"),
                new Country(62, "ER", "ERYTHREE"),
                new Country(63, "ES", "ESPAGNE"),
                new Country(64, "ET", "ETHIOPIE"),
                new Country(65, "FI", "FINLANDE"),
                new Country(66, "FJ", "FIDJI"),
                new Country(67, "FK", "FALKLAND,ILES(MALVINAS)"),
                new Country(68, "FM", "MICRONESIE(ETATS FEDERES DE)"),
                new Country(69, "FO", "FEROE,ILES"),
                new Country(70, "FR", "FRANCE"),
                new Country(71, "FX", "FRANCE METROPOLITAINE"),
                new Country(72, "GA", "GABON"),
                new Country(73, "GB", "ROYAUME UNI"),
                new Country(74, "GD", "GRENADE"),
                new Country(75, "GE", "GEORGIE"),
                new Country(76, "GF", "GUYANE FRANCAISE"),
                new Country(77, "GH", "GHANA"),
                new Country(78, "GI", "GIBRALTAR"),
                new Country(79, "GL", "GROENLAND"),
                new Country(80, "GM", "GAMBIE (REPUBLIQUE DE GAMBIE)"),
                new Country(81, "GN", "GUINEE(REPUBLIQUE DE GUINEE)"),
                new Country(82, "GP", "GUADELOUPE"),
                new Country(83, "GQ", "GUINEE EQUATORIALE"),
                new Country(84, "GR", "GRECE"),
                new Country(85, "GS", "GEORGIE DU SUD ET LES ILES SAN"),
                new Country(86, "GT", "GUATEMALA"),
                new Country(87, "GU", "GUAM"),
                new Country(88, "GW", "GUINEE-BISSAU"),
                new Country(89, "GY", "GUYANA"),
                new Country(90, "HK", "HONG-KONG"),
                new Country(91, "HM", "HEARD ET ILES MCDONALD,ILE"),
                new Country(92, "HN", "HONDURAS"),
                new Country(93, "HR", "CROATIE"),
                new Country(94, "HT", "HAITI"),
                new Country(95, "HU", "HONGRIE"),
                new Country(96, "ID", "INDONESIE"),
                new Country(97, "IE", "IRLANDE"),
                new Country(98, "IL", "ISRAEL"),
                new Country(99, "IM", "Ile de Man"),
                new Country(100, "IN", "INDE"),
                new Country(101, "IO", "OCEAN INDIEN,TERRIT.BRITAN.DE"),
                new Country(102, "IQ", "IRAQ"),
                new Country(103, "IR", "IRAN(REPUBLIQUE ISLAMIQUE D')"),
                new Country(104, "IS", "ISLANDE"),
                new Country(105, "IT", "ITALIE"),
                new Country(106, "JM", "JAMAIQUE"),
                new Country(107, "JO", "JORDANIE"),
                new Country(108, "JP", "JAPON"),
                new Country(109, "KE", "KENYA"),
                new Country(110, "KG", "KIRGHIZISTAN"),
                new Country(111, "KH", "CAMBODGE"),
                new Country(112, "KI", "KIRIBATI"),
                new Country(113, "KM", "COMORES"),
                new Country(114, "KN", "SAINT-KITTS-ET-NEVIS"),
                new Country(115, "KP", "COREE,REPUBLIQUE POP DEMOCRATI"),
                new Country(116, "KR", "COREE,REPUBLIQUE DE"),
                new Country(117, "KW", "KOWEIT"),
                new Country(118, "KY", "CAIMANES ILES"),
                new Country(119, "KZ", "KAZAKHSTAN"),
                new Country(120, "LA", "LAO,REPUBLIQUE DEMOCRATIQUE PO"),
                new Country(121, "LB", "LIBAN"),
                new Country(122, "LC", "SAINTE-LUCIE"),
                new Country(123, "LI", "LIECHTENSTEIN"),
                new Country(124, "LK", "SRI LANKA"),
                new Country(125, "LR", "LIBERIA"),
                new Country(126, "LS", "LESOTHO ROYAUME DU LESOTHO"),
                new Country(127, "LT", "LITUANIE"),
                new Country(128, "LU", "LUXEMBOURG"),
                new Country(129, "LV", "LETTONIE"),
                new Country(130, "LY", "LIBYENNE,JAMAHIRIYA ARABE"),
                new Country(131, "MA", "MAROC"),
                new Country(132, "MC", "MONACO(PRINCIPAUTE DE MONACO)"),
                new Country(133, "MD", "MOLDOVA,REPUBLIQUE DE"),
                new Country(134, "MG", "MADAGASCAR"),
                new Country(135, "MH", "MARSHALL,ILES"),
                new Country(136, "MK", "MACEDOINE"),
                new Country(137, "ML", "MALI"),
                new Country(138, "MM", "MYANMAR(ANCIENNE BIRMANIE)"),
                new Country(139, "MN", "MONGOLIE"),
                new Country(140, "MO", "MACAO"),
                new Country(141, "MP", "MARIANNES DU NORD,ILES"),
                new Country(142, "MQ", "MARTINIQUE"),
                new Country(143, "MR", "MAURITANIE"),
                new Country(144, "MS", "MONTSERRAT"),
                new Country(145, "MT", "MALTE REPUBLIQUE DE MALTE"),
                new Country(146, "MU", "MAURICE REPUBLIQUE DE MAURICE"),
                new Country(147, "MV", "MALDIVES"),
                new Country(148, "MW", "MALAWI"),
                new Country(149, "MX", "MEXIQUE"),
                new Country(150, "MY", "MALAISIE"),
                new Country(151, "MZ", "MOZAMBIQUE"),
                new Country(152, "NA", "NAMIBIE"),
                new Country(153, "NC", "NOUVELLE-CALEDONIE"),
                new Country(154, "NE", "NIGER"),
                new Country(155, "NF", "NORFOLK,ILE"),
                new Country(156, "NG", "NIGERIA REP.FEDERALE DU NIGERI"),
                new Country(157, "NI", "NICARAGUA"),
                new Country(158, "NL", "PAYS BAS"),
                new Country(159, "NO", "NORVEGE"),
                new Country(160, "NP", "NEPAL"),
                new Country(161, "NR", "NAURU"),
                new Country(162, "NU", "NIOUE"),
                new Country(163, "NZ", "NOUVELLE-ZELANDE"),
                new Country(164, "OM", "OMAN SULTANAT D'OMAN"),
                new Country(165, "PA", "PANAMA REPUBLIQUE DU PANAMA"),
                new Country(166, "PE", "PEROU"),
                new Country(167, "PF", "POLYNESIE FRANCAISE"),
                new Country(168, "PG", "PAPOUASIE-NOUVELLE-GUINEE"),
                new Country(169, "PH", "PHILIPPINES"),
                new Country(170, "PK", "PAKISTAN"),
                new Country(171, "PL", "POLOGNE"),
                new Country(172, "PM", "SAINT-PIERRE-ET-MIQUELON"),
                new Country(173, "PN", "PITCAIRN"),
                new Country(174, "PR", "PORTO RICO"),
                new Country(175, "PT", "PORTUGAL"),
                new Country(176, "PW", "PALAU"),
                new Country(177, "PY", "PARAGUAY"),
                new Country(178, "QA", "QATAR ETAT DU QATAR"),
                new Country(179, "RE", "REUNION (DEPARTEMENT DE LA)"),
                new Country(180, "RO", "ROUMANIE"),
                new Country(181, "RS", "SERBIE"),
                new Country(182, "RU", "RUSSIE,FEDERATION DE"),
                new Country(183, "RW", "RWANDA"),
                new Country(184, "SA", "ARABIE SAOUDITE"),
                new Country(185, "SB", "SALOMON,ILES"),
                new Country(186, "SC", "SEYCHELLES"),
                new Country(187, "SD", "SOUDAN"),
                new Country(188, "SE", "SUEDE"),
                new Country(189, "SG", "SINGAPOUR"),
                new Country(190, "SH", "SAINTE HELENE"),
                new Country(191, "SI", "SLOVENIE"),
                new Country(192, "SJ", "SVALBARD ET ILES JAN MAYEN"),
                new Country(193, "SK", "SLOVAQUIE"),
                new Country(194, "SL", "SIERRA LEONE"),
                new Country(195, "SM", "SAINT-MARIN"),
                new Country(196, "SN", "SENEGAL"),
                new Country(197, "SO", "SOMALIE"),
                new Country(198, "SR", "SURINAME"),
                new Country(199, "ST", "SAO TOME-ET-PRINCIPE"),
                new Country(200, "SV", "EL SALVADOR(REPUBLIQUE D')"),
                new Country(201, "SY", "SYRIENNE,REPUBLIQUE ARABE"),
                new Country(202, "SZ", "SWAZILAND"),
                new Country(203, "TC", "TURKS ET CAIQUES,ILES"),
                new Country(204, "TD", "TCHAD"),
                new Country(205, "TF", "TERRES AUSTRALES FRANCAISES"),
                new Country(206, "TG", "TOGO"),
                new Country(207, "TH", "THAILANDE"),
                new Country(208, "TJ", "TADJIKISTAN"),
                new Country(209, "TK", "TOKELAOU"),
                new Country(210, "TM", "TURKMENISTAN"),
                new Country(211, "TN", "TUNISIE"),
                new Country(212, "TO", "TONGA ROYAUME DES TONGA"),
                new Country(213, "TP", "TIMOR ORIENTAL"),
                new Country(214, "TR", "TURQUIE"),
                new Country(215, "TT", "TRINITE ET TOBAGO"),
                new Country(216, "TV", "TUVALU"),
                new Country(217, "TW", "TAIWAN,PROVINCE DE CHINE"),
                new Country(218, "TZ", "TANZANIE,REPUBLIQUE UNIE DE"),
                new Country(219, "UA", "UKRAINE"),
                new Country(220, "UEM", "UNION ECONOMIQUE ET MONETAIRE"),
                new Country(221, "UG", "OUGANDA"),
                new Country(222, "UM", "ILES MINEURES ELOIGNEES DES US"),
                new Country(223, "US", "ETATS UNIS"),
                new Country(224, "UY", "URUGUAY"),
                new Country(225, "UZ", "OUZBEKISTAN"),
                new Country(226, "VA", "VATICAN,ETAT DE LA CITE DU ST"),
                new Country(227, "VC", "SAINT-VINCENT-ET-LES GRENADINE"),
                new Country(228, "VE", "VENEZUELA"),
                new Country(229, "VG", "ILES VIERGES(BRITANNIQUES)"),
                new Country(230, "VI", "ILES VIERGES DES ETATS UNIES"),
                new Country(231, "VN", "VIET NAM"),
                new Country(232, "VU", "VANUATU"),
                new Country(233, "WF", "WALLIS ET FUTUNA,ILES"),
                new Country(234, "WS", "SAMOA"),
                new Country(235, "XK", "KOSOVO"),
                new Country(236, "YE", "YEMEN"),
                new Country(237, "YT", "MAYOTTE(COLLECTIVITE TERRITOR)"),
                new Country(238, "YU", "YOUGOSLAVIE(SERBIE,MONTENEGRO)"),
                new Country(239, "ZA", "AFRIQUE DU SUD"),
                new Country(240, "ZM", "ZAMBIE"),
                new Country(241, "ZR", "REP. DEMOCRATIQUE DU CONGO"),
                new Country(242, "ZW", "ZIMBABWE")
            };
            // Passes all 242 countries to the country repository in one awaited call. When it
            // completes, the task returned by FeedDatabase completes as well, since this is its
            // final step.
            await _repositoryFactory.GetCountryRepository().InsertOrReplaceItemsAsync(liste);
        }
    }
}
