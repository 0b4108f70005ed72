using System;
using System.Windows.Forms;
using SoldaNex.Library;
using SoldaNex.Library.SoldanexControls;

namespace SoldaNex.Library
{
	/// <summary>
	/// Opérations supportées
	/// </summary>
	public enum IrcMessageType
	{
		/// <summary>
		/// Ping?
		/// </summary>
		Ping = 0,
		/// <summary>
		/// Traitement Auth
		/// </summary>
		Auth = 1,
		/// <summary>
		/// Changement de topic
		/// </summary>
		ChTopic = 2,
		/// <summary>
		/// Liste des utilisateurs
		/// </summary>
		LstUsers = 3,
		/// <summary>
		/// Message du jour
		/// </summary>
		Motd = 4,
		/// <summary>
		/// Message de bienvenue
		/// </summary>
		WelServ = 5,
		/// <summary>
		/// Message serveur : Mauvais pseudo
		/// </summary>
		NickInUse = 6,
		/// <summary>
		/// Message de notice
		/// </summary>
		Notice = 7,
		/// <summary>
		/// Message de mode
		/// </summary>
		Mode = 8,
		/// <summary>
		/// Arrivée sur un canal
		/// </summary>
		Join = 9,
		/// <summary>
		/// Message personnel
		/// </summary>
		Privmsg = 10,
		/// <summary>
		/// Message de départ du serveur
		/// </summary>
		Quit = 11,
		/// <summary>
		/// Message de kick
		/// </summary>
		Kick = 12,
		/// <summary>
		/// Message de départ d'un canal
		/// </summary>
		Part = 13,
		/// <summary>
		/// Changement de Nick
		/// </summary>
		Nick = 14,
		/// <summary>
		/// Réponse des Options sur l'utilisateur
		/// </summary>
		RPL_WHOISUSER = 15,
		/// <summary>
		/// Réponse des Options sur le serveur
		/// </summary>
		RPL_WHOISSERVER = 16,
		/// <summary>
		/// Réponse des Options sur l'opérateur
		/// </summary>
		RPL_WHOISOPERATOR = 17,
		/// <summary>
		/// Historique des nick
		/// </summary>
		RPL_WHOWASUSER = 18,
		/// <summary>
		/// Inactivité de l'utilisateur
		/// </summary>
		RPL_WHOISIDLE = 19,
		/// <summary>
		/// Fin des Options sur l'utilisateur
		/// </summary>
		RPL_ENDOFWHOIS = 20,
		/// <summary>
		/// Réponse des Options sur les canaux
		/// </summary>
		RPL_WHOISCHANNELS = 21,
		/// <summary>
		/// Début d'une liste de canaux
		/// </summary>
		RPL_LISTSTART = 22,
		/// <summary>
		/// Réponse à LIST
		/// </summary>
		RPL_LIST = 23,
		/// <summary>
		/// Fin de la liste des canaux
		/// </summary>
		RPL_LISTEND = 24,
		/// <summary>
		/// Réponse d'un mode de canal
		/// </summary>
		RPL_CHANNELMODEIS = 25,
		/// <summary>
		/// Aucun topic
		/// </summary>
		RPL_NOTOPIC = 26,
		/// <summary>
		/// Réponse de topic
		/// </summary>
		RPL_TOPIC = 27,
		/// <summary>
		/// Invitation
		/// </summary>
		RPL_INVITING = 28,
		/// <summary>
		/// Liste des utilisateurs d'un canal
		/// </summary>
		RPL_NAMREPLY = 29,
		/// <summary>
		/// Fin de la liste 
		/// </summary>
		RPL_ENDOFNAMES = 30,
		/// <summary>
		/// Liste des bannissements
		/// </summary>
		RPL_BANLIST = 31,
		/// <summary>
		/// Fin de l'historique des nick
		/// </summary>
		RPL_ENDOFWHOWAS = 32,
		/// <summary>
		/// Opérateur
		/// </summary>
		RPL_YOUREOPER = 33,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NOSUCHNICK = 34,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NOSUCHCHANNEL = 35,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NOSUCHSERVER = 36,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_CANNOTSENDTOCHAN = 37,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_WASNOSUCHNICK = 38,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NOORIGIN = 39,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NORECIPIENT = 40,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NOTEXTTOSEND = 41,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NOTOPLEVEL = 42,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_WILDTOPLEVEL = 43,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NONICKNAMEGIVEN = 44,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_ERRONEUSNICKNAME = 45,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NICKNAMEINUSE = 46,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NICKCOLLISION = 47,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NOTONCHANNEL = 48,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_USERONCHANNEL = 49,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NEEDMOREPARAMS = 50,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_ALREADYREGISTRED = 51,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_PASSWDMISMATCH = 52,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_KEYSET = 53,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_CHANNELISFULL = 54,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_UNKNOWNMODE = 55,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_INVITEONLYCHAN = 56,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_BANNEDFROMCHAN = 57,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_BADCHANNELKEY = 58,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NOPRIVILEGES = 59,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_CHANOPRIVSNEEDED = 60,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_CANNTKILLSERVER = 61,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NOOPERHOST = 62,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_UMODUUNKNOWNFLAG = 63,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_USERSDONTMATCH = 64,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_COMP = 65,
		/// <summary>
		/// Erreurs
		/// </summary>
		ERR_NOTYPE = 66
	}

	/// <summary>
	/// Types d'alias
	/// </summary>
	[Serializable]
    public enum AliasType
    {
		/// <summary>
		/// Nécessite le client pour être converti en instruction RFC
		/// </summary>
		Internal = 0,
		/// <summary>
		/// Translatable pour être envoyé directement au serveur avant traitement
		/// </summary>
		RFC2812 = 1
	}

	/// <summary>
	/// Classe fournissant une interface fichier->alias
	/// </summary>
	[Serializable]
    public struct AliasDesc
    {
		/// <summary>
		/// Défini l'alias
		/// </summary>
		public string Expression;
		/// <summary>
		/// Désigne l'alias parmi les alias RFC et les alias internes du client
		/// </summary>
		public AliasType Type;
	}
}
