/*
 * Handles one player's turn. In Update, the first of six pressed keys whose skill the player can
 * afford locks the turn, spends its mana cost, records the choice and fires playNotifier.
 * GameController then may call lost, and later fires turnNotifier, which runs turnUnlock.
 * turnUnlock recovers mana up to a ceiling, reports it to the mana bar, plays the chosen skill's
 * animation and reopens input. The ceiling drops by manaBlock when mana falls below the next lower
 * ceiling.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public delegate void ReadDelegate();
    public delegate void BarDelegate(float valor);
    public delegate void EasterEggDelegate();
	public ReadDelegate playNotifier;
	public static EasterEggDelegate playMacarena;
	public BarDelegate hpNotifier;
	public BarDelegate manaNotifier;
	/// <summary>
	/// Entries 0–5 follow the six keys and double as animator state names and menu label tags.
	/// Entry 6 is the animation played by activateEasterEgg.
	/// </summary>
	public static string[] skillNames = { "MindTrick", "Confusion", "Flinch", "Haduck", "Psychosis", "Tsukuyomi", "Macarena" };
	[SerializeField]
	private int maxHp;
	[SerializeField]
	private int maxMana;

	[SerializeField]
	private KeyCode atk1;
	[SerializeField]
	private KeyCode atk2;
	[SerializeField]
	private KeyCode atk3;
	[SerializeField]
	private KeyCode combo1;
	[SerializeField]
	private KeyCode combo2;
	[SerializeField]
	private KeyCode combo3;

	private int currentHp;
	private int currentMana;
	private bool played;
	private int manaRecover;
	private int manaStage;
	private int manaBlock;
	private Skill choice, sk1, sk2, sk3, sk4, sk5, sk6;
	private Animator anim;
	private string currentSkill;
	private GameObject ready;
	private GameObject waiting;
	private bool gameHasFinished;
	private int comboCount;
	//Set inicial;
	void Start()
	{
		this.played = false;
		this.currentHp = this.maxHp;
		this.currentMana = this.maxMana;
		this.manaRecover = 3;
		this.manaStage = 0;
		this.manaBlock = this.maxMana / 4;
		this.comboCount = 0;
		GameController.turnNotifier += turnUnlock;
		this.anim = GetComponent<Animator>();
		configSkills();
		foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>())
		{
			if (sr.CompareTag("Ready"))
				ready = sr.gameObject;
			if (sr.CompareTag("Waiting"))
				waiting = sr.gameObject;
		}
		waiting.SetActive(true);
		ready.SetActive(false);
	}

	void OnDestroy()
	{
		GameController.turnNotifier -= turnUnlock;
	}

	//Utilizado para verificar as teclas
	void Update()
	{
		if (!gameHasFinished)
		{
			if (!this.played)
			{
				if (Input.GetKeyDown(this.atk1) && this.currentMana >= this.sk1.getManaCost())
				{
					turnLock();
					this.currentMana -= this.sk1.getManaCost();
					this.choice = this.sk1;
					this.currentSkill = PlayerController.skillNames[0];
					// Combo chain: combo2 sets 1, combo1 then sets 2, atk1 then sets 3, and combo3
					// at 3 calls activateEasterEgg. Any other key in between resets the count to
					// 0, except combo2, which restarts it at 1.
					if (comboCount == 2)
						comboCount = 3;
					else
						comboCount = 0;
					playNotifier();
				}
				else if (Input.GetKeyDown(this.atk2) && this.currentMana >= this.sk2.getManaCost())
				{
					turnLock();
					this.currentMana -= this.sk2.getManaCost();
					this.choice = this.sk2;
					this.currentSkill = PlayerController.skillNames[1];
					comboCount = 0;
					playNotifier();
				}
				else if (Input.GetKeyDown(this.atk3) && this.currentMana >= this.sk3.getManaCost())
				{
					turnLock();
					this.currentMana -= this.sk3.getManaCost();
					this.choice = this.sk3;
					this.currentSkill = PlayerController.skillNames[2];
					comboCount = 0;
					playNotifier();
				}
				else if (Input.GetKeyDown(this.combo1) && this.currentMana >= this.sk4.getManaCost())
				{
					turnLock();
					this.currentMana -= this.sk4.getManaCost();
					this.choice = this.sk4;
					this.currentSkill = PlayerController.skillNames[3];

					if (comboCount == 1)
						comboCount = 2;
					else
						comboCount = 0;

					playNotifier();
				}
				else if (Input.GetKeyDown(this.combo2) && this.currentMana >= this.sk5.getManaCost())
				{
					turnLock();
					this.currentMana -= this.sk5.getManaCost();
					this.choice = this.sk5;
					this.currentSkill = PlayerController.skillNames[4];
					comboCount = 1;
					playNotifier();
				}
				else if (Input.GetKeyDown(this.combo3) && this.currentMana >= this.sk6.getManaCost())
				{
					turnLock();
					this.currentMana -= this.sk6.getManaCost();
					this.choice = this.sk6;
					this.currentSkill = PlayerController.skillNames[5];

					if (comboCount == 3)
						activateEasterEgg();
					else
						comboCount = 0;

					playNotifier();
				}
			}
		}
	}

	private void turnLock()
	{
		this.played = true;
		updateState();
	}

	public void lost(int damage)
	{
		this.currentHp -= damage;
		// HP may go below zero; the bars clamp it, and GameController treats zero or less as a
		// loss.
		hpNotifier(this.currentHp);
	}

	/// <summary>
	/// Runs for both players once GameController has judged the round. currentSkill is always set
	/// by then, because the round only ends after both players have chosen.
	/// </summary>
	private void turnUnlock()
	{
		//Anda o estado do player;
		if (this.currentMana < nextAvailableMana())
			this.manaStage++;

		// With maxMana 60 (block 15), a combo from 60 leaves 45, which is not below 45, so mana
		// becomes min(48, 60) = 48. A second combo leaves 33, which is below 45, so the stage
		// rises to 1 and mana becomes min(36, 45) = 36.
		this.currentMana = manaRecovered() > availableMana() ? availableMana() : manaRecovered();
		this.played = false;

		this.choice = null;
		manaNotifier(this.currentMana);

		anim.Play(this.currentSkill);
		updateState();
	}

	private int availableMana()
	{
		return this.maxMana - (this.manaBlock * this.manaStage);
	}

	private int nextAvailableMana()
	{
		return this.maxMana - (this.manaBlock * (this.manaStage + 1));
	}

	private int manaRecovered()
	{
		return (this.currentMana) + (this.manaRecover);
	}

	public Skill getSkillChosen()
	{
		return this.choice;
	}

	public int getCurrentHp()
	{
		return this.currentHp;
	}

	private void configSkills()
	{
		// Names come from the LanguageScript statics, so a language must be set before Start.
		// Basic skills cost and deal 4; combos cost and deal 15.
		this.sk1 = new Skill(LanguageScript.skill1, (int)SkillValor.normal, (int)SkillValor.normal);
		this.sk2 = new Skill(LanguageScript.skill2, (int)SkillValor.normal, (int)SkillValor.normal);
		this.sk3 = new Skill(LanguageScript.skill3, (int)SkillValor.normal, (int)SkillValor.normal);
		this.sk4 = new Skill(LanguageScript.combo1, (int)SkillValor.high, (int)SkillValor.high);
		this.sk5 = new Skill(LanguageScript.combo2, (int)SkillValor.high, (int)SkillValor.high);
		this.sk6 = new Skill(LanguageScript.combo3, (int)SkillValor.high, (int)SkillValor.high);
		configWeakness();
	}

	/// <summary>
	/// addWeakness(X) means X beats this skill. Every combo beats every basic skill. Among the
	/// basics, sk3 beats sk1, sk1 beats sk2 and sk2 beats sk3. Among the combos, sk6 beats sk4, sk4
	/// beats sk5 and sk5 beats sk6.
	/// </summary>
	private void configWeakness()
	{
		this.sk4.addWeakness(sk6);
		this.sk5.addWeakness(sk4);
		this.sk6.addWeakness(sk5);

		this.sk1.addWeakness(sk4);
		this.sk1.addWeakness(sk5);
		this.sk1.addWeakness(sk6);
		this.sk1.addWeakness(sk3);

		this.sk2.addWeakness(sk4);
		this.sk2.addWeakness(sk5);
		this.sk2.addWeakness(sk6);
		this.sk2.addWeakness(sk1);

		this.sk3.addWeakness(sk4);
		this.sk3.addWeakness(sk5);
		this.sk3.addWeakness(sk6);
		this.sk3.addWeakness(sk2);
	}

	private void activateEasterEgg()
	{
		playMacarena();
		this.anim.Play(skillNames[6]);
		comboCount = 0;
	}

	private void updateState()
	{
		// waiting is flipped first, and ready then reads waiting's new state, so the two
		// indicators always end up opposite.
		this.waiting.SetActive(waiting.activeSelf ? false : true);
		this.ready.SetActive(waiting.activeSelf ? false : true);
	}

	public void endGame()
	{
		this.gameHasFinished = true;
		this.ready.SetActive(false);
		this.waiting.SetActive(false);

		if (currentHp <= 0)
		{
			this.anim.Play("Lose");
		}
		else
		{
			this.anim.Play("Win");
		}
		// With played set and gameHasFinished true, Update reads no more keys.
		this.played = true;
	}

}
