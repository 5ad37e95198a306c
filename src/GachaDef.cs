/// <summary>
/// Integer id constants, grouped by their leading digits: 10N000 for LV1 to LV8, 30N000 and 401000
/// singles, 5xxxxx for the CAMPAIGN entries, 6xxxxx to 9xxxxx singles and pairs, 100000N and up for
/// the SOUL series and 9000000N for the last five. Because they are const, C# copies each value
/// into every referencing assembly at compile time, so changing a number needs those callers
/// rebuilt. They can also serve as switch case labels. The class holds no state or behaviour; it
/// only names numbers.
/// </summary>
public class GachaDef
{
	/// <summary>
	/// LVn equals 100000 + n*1000, so LV3 = 100000 + 3000 = 103000 and LV8 = 108000.
	/// </summary>
	public const int LV1 = 101000;
	public const int LV2 = 102000;
	public const int LV3 = 103000;
	public const int LV4 = 104000;
	public const int LV5 = 105000;
	public const int LV6 = 106000;
	public const int LV7 = 107000;
	public const int LV8 = 108000;
	/// <summary>
	/// CRYSTAL and GOLD share the 30 prefix at 301000 and 303000; 302000 is not named here.
	/// </summary>
	public const int CRYSTAL = 301000;
	public const int GOLD = 303000;
	public const int LEGEND = 401000;
	/// <summary>
	/// Campaigns 1 to 99 use 500000 + n*1000, e.g. CAMPAIGN23 = 500000 + 23000 = 523000; the last
	/// three digits hold variant offsets inside that block, so each id named with campaign n below
	/// 100 begins with 5 followed by n as two digits.
	/// </summary>
	public const int CAMPAIGN1 = 501000;
	public const int CAMPAIGN2 = 502000;
	public const int CAMPAIGN3 = 503000;
	public const int CAMPAIGN8 = 508000;
	public const int CAMPAIGN9 = 509000;
	public const int CAMPAIGN10 = 510000;
	public const int CAMPAIGN21 = 521000;
	public const int CAMPAIGN22 = 522000;
	/// <summary>
	/// Variant names add a small offset to their campaign's base: in this range most R entries use
	/// +1 and most SR entries +2, as 522000 to 522001 and 530000 to 530002. A variant can appear
	/// without its base being named, as CAMPAIGN32R = 532001.
	/// </summary>
	public const int CAMPAIGN22R = 522001;
	public const int CAMPAIGN23 = 523000;
	public const int CAMPAIGN24 = 524000;
	public const int CAMPAIGN25 = 525000;
	public const int CAMPAIGN25R = 525001;
	public const int CAMPAIGN26 = 526000;
	public const int CAMPAIGN27 = 527000;
	public const int CAMPAIGN28 = 528000;
	public const int CAMPAIGN28R = 528001;
	/// <summary>
	/// CAMPAIGN28SP takes offset +2, the slot that SR names use in most other campaigns of this
	/// range.
	/// </summary>
	public const int CAMPAIGN28SP = 528002;
	public const int CAMPAIGN29 = 529000;
	public const int CAMPAIGN30 = 530000;
	public const int CAMPAIGN30SR = 530002;
	public const int CAMPAIGN32R = 532001;
	public const int CAMPAIGN33R = 533001;
	public const int CAMPAIGN34R = 534001;
	public const int CAMPAIGN35 = 535000;
	public const int CAMPAIGN36 = 536000;
	public const int CAMPAIGN37 = 537000;
	public const int CAMPAIGN37R = 537001;
	public const int CAMPAIGN37SR = 537002;
	public const int CAMPAIGN38 = 538000;
	public const int CAMPAIGN38SR = 538002;
	public const int CAMPAIGN39 = 539000;
	public const int CAMPAIGN40 = 540000;
	public const int CAMPAIGN41 = 541000;
	public const int CAMPAIGN42 = 542000;
	public const int CAMPAIGN43 = 543000;
	public const int CAMPAIGN44 = 544000;
	public const int CAMPAIGN45 = 545000;
	public const int CAMPAIGN46 = 546000;
	public const int CAMPAIGN46SR = 546002;
	public const int CAMPAIGN47 = 547000;
	public const int CAMPAIGN50 = 550000;
	public const int CAMPAIGN51 = 551000;
	public const int CAMPAIGN51R = 551001;
	public const int CAMPAIGN51SR = 551002;
	public const int CAMPAIGN52 = 552000;
	public const int CAMPAIGN53 = 553000;
	public const int CAMPAIGN54 = 554000;
	public const int CAMPAIGN55 = 555000;
	public const int CAMPAIGN56 = 556000;
	public const int CAMPAIGN57 = 557000;
	public const int CAMPAIGN58 = 558000;
	public const int CAMPAIGN58R = 558001;
	public const int CAMPAIGN58SR = 558002;
	public const int CAMPAIGN59 = 559000;
	public const int CAMPAIGN59R = 559001;
	public const int CAMPAIGN59SR = 559002;
	public const int CAMPAIGN60R = 560001;
	public const int CAMPAIGN60SR = 560002;
	public const int CAMPAIGN61 = 561000;
	public const int CAMPAIGN62R = 562001;
	public const int CAMPAIGN63R = 563001;
	public const int CAMPAIGN64R = 564001;
	public const int CAMPAIGN65 = 565000;
	public const int CAMPAIGN65SR = 565002;
	public const int CAMPAIGN67 = 567000;
	public const int CAMPAIGN67R = 567001;
	public const int CAMPAIGN67SR = 567002;
	/// <summary>
	/// Campaign 68 lays out its variants differently: the a entry is the base 568000, and R, SR and
	/// SR2 sit at +2, +3 and +4, with 568001 unnamed.
	/// </summary>
	public const int CAMPAIGN68a = 568000;
	public const int CAMPAIGN68R = 568002;
	public const int CAMPAIGN68SR = 568003;
	public const int CAMPAIGN68SR2 = 568004;
	public const int CAMPAIGN69R = 569001;
	public const int CAMPAIGN69SR = 569002;
	public const int CAMPAIGN70 = 570000;
	public const int CAMPAIGN71 = 571000;
	public const int CAMPAIGN72 = 572000;
	public const int CAMPAIGN73 = 573000;
	public const int CAMPAIGN74 = 574000;
	public const int CAMPAIGN75 = 575000;
	public const int CAMPAIGN76 = 576000;
	public const int CAMPAIGN77 = 577000;
	public const int CAMPAIGN78 = 578000;
	public const int CAMPAIGN79 = 579000;
	public const int CAMPAIGN80 = 580000;
	public const int CAMPAIGN80R = 580001;
	public const int CAMPAIGN81 = 581000;
	public const int CAMPAIGN81R = 581001;
	public const int CAMPAIGN81SR = 581002;
	public const int CAMPAIGN82 = 582000;
	public const int CAMPAIGN83 = 583000;
	/// <summary>
	/// Campaign 83 fills offsets +1 to +8 with Ra to Rh in letter order and puts SR after them at
	/// +9, so its SR is 583009 rather than the 583002 most campaigns here use.
	/// </summary>
	public const int CAMPAIGN83Ra = 583001;
	public const int CAMPAIGN83Rb = 583002;
	public const int CAMPAIGN83Rc = 583003;
	public const int CAMPAIGN83Rd = 583004;
	public const int CAMPAIGN83Re = 583005;
	public const int CAMPAIGN83Rf = 583006;
	public const int CAMPAIGN83Rg = 583007;
	public const int CAMPAIGN83Rh = 583008;
	public const int CAMPAIGN83SR = 583009;
	public const int CAMPAIGN84 = 584000;
	public const int CAMPAIGN85 = 585000;
	public const int CAMPAIGN86R = 586001;
	public const int CAMPAIGN86SR = 586002;
	public const int CAMPAIGN87 = 587000;
	public const int CAMPAIGN87R = 587001;
	public const int CAMPAIGN87SR = 587002;
	public const int CAMPAIGN88 = 588000;
	public const int CAMPAIGN88R = 588001;
	public const int CAMPAIGN89 = 589000;
	public const int CAMPAIGN89R = 589001;
	public const int CAMPAIGN90 = 590000;
	public const int CAMPAIGN90R = 590001;
	public const int CAMPAIGN90SR = 590002;
	public const int CAMPAIGN91 = 591000;
	public const int CAMPAIGN91R = 591001;
	public const int CAMPAIGN91SR = 591002;
	public const int CAMPAIGN92 = 592000;
	public const int CAMPAIGN93 = 593000;
	public const int CAMPAIGN94 = 594000;
	public const int CAMPAIGN94R = 594001;
	public const int CAMPAIGN94SR = 594002;
	/// <summary>
	/// SR2 takes the next offset after SR, +3 here, giving 594003.
	/// </summary>
	public const int CAMPAIGN94SR2 = 594003;
	public const int CAMPAIGN95 = 595000;
	public const int CAMPAIGN95R = 595001;
	public const int CAMPAIGN95SR = 595002;
	public const int CAMPAIGN96 = 596000;
	public const int CAMPAIGN96R = 596001;
	public const int CAMPAIGN96SR = 596002;
	public const int CAMPAIGN97 = 597000;
	public const int CAMPAIGN98 = 598000;
	public const int CAMPAIGN99 = 599000;
	/// <summary>
	/// From 100 on the scheme changes to 500000 + (n - 100)*1000 + 100, e.g. CAMPAIGN115 = 500000 +
	/// 15000 + 100 = 515100. The trailing 100 keeps these apart from campaigns 1 to 99, so
	/// CAMPAIGN22 is 522000 while CAMPAIGN122 is 522100.
	/// </summary>
	public const int CAMPAIGN100 = 500100;
	public const int CAMPAIGN101 = 501100;
	public const int CAMPAIGN102 = 502100;
	public const int CAMPAIGN103 = 503100;
	public const int CAMPAIGN104 = 504100;
	public const int CAMPAIGN105 = 505100;
	public const int CAMPAIGN106 = 506100;
	public const int CAMPAIGN107 = 507100;
	public const int CAMPAIGN108 = 508100;
	public const int CAMPAIGN109 = 509100;
	public const int CAMPAIGN110 = 510100;
	public const int CAMPAIGN111 = 511100;
	public const int CAMPAIGN112 = 512100;
	public const int CAMPAIGN113 = 513100;
	public const int CAMPAIGN114 = 514100;
	public const int CAMPAIGN115 = 515100;
	/// <summary>
	/// In this range the variants of one campaign take consecutive offsets from +1 in the order
	/// listed, whatever their suffix: R, SR and SR2 here are 515101, 515102 and 515103, so SR lands
	/// on +2 only when a single R precedes it, as with CAMPAIGN123SR = 523102.
	/// </summary>
	public const int CAMPAIGN115R = 515101;
	public const int CAMPAIGN115SR = 515102;
	public const int CAMPAIGN115SR2 = 515103;
	public const int CAMPAIGN116 = 516100;
	public const int CAMPAIGN116R = 516101;
	public const int CAMPAIGN117 = 517100;
	public const int CAMPAIGN117R = 517101;
	public const int CAMPAIGN117R2 = 517102;
	public const int CAMPAIGN117SR = 517103;
	public const int CAMPAIGN117SR2 = 517104;
	public const int CAMPAIGN118 = 518100;
	public const int CAMPAIGN118R = 518101;
	public const int CAMPAIGN119 = 519100;
	public const int CAMPAIGN119R = 519101;
	public const int CAMPAIGN119R2 = 519102;
	public const int CAMPAIGN119SR = 519103;
	public const int CAMPAIGN119SR2 = 519104;
	/// <summary>
	/// R3 and R4 follow SR2 at +5 and +6 (519105, 519106) because offsets go by list position, not
	/// by suffix.
	/// </summary>
	public const int CAMPAIGN119R3 = 519105;
	public const int CAMPAIGN119R4 = 519106;
	/// <summary>
	/// Lettered campaigns have no plain base entry: the a entry sits on the base value 520100 and b
	/// to d count up from it by one.
	/// </summary>
	public const int CAMPAIGN120a = 520100;
	public const int CAMPAIGN120b = 520101;
	public const int CAMPAIGN120c = 520102;
	public const int CAMPAIGN120d = 520103;
	public const int CAMPAIGN121 = 521100;
	public const int CAMPAIGN121R = 521101;
	public const int CAMPAIGN121R2 = 521102;
	public const int CAMPAIGN122 = 522100;
	public const int CAMPAIGN122R = 522101;
	public const int CAMPAIGN122R2 = 522102;
	public const int CAMPAIGN122SR = 522103;
	public const int CAMPAIGN122SR2 = 522104;
	public const int CAMPAIGN123 = 523100;
	public const int CAMPAIGN123R = 523101;
	public const int CAMPAIGN123SR = 523102;
	public const int CAMPAIGN124 = 524100;
	public const int CAMPAIGN124R = 524101;
	public const int CAMPAIGN124R2 = 524102;
	public const int CAMPAIGN124SR = 524103;
	public const int CAMPAIGN125 = 525100;
	public const int CAMPAIGN126 = 526100;
	public const int CAMPAIGN127 = 527100;
	public const int CAMPAIGN128 = 528100;
	public const int CAMPAIGN129 = 529100;
	public const int CAMPAIGN130 = 530100;
	public const int CAMPAIGN131 = 531100;
	public const int CAMPAIGN132 = 532100;
	public const int CAMPAIGN133 = 533100;
	public const int CAMPAIGN134 = 534100;
	public const int CAMPAIGN135 = 535100;
	public const int CAMPAIGN136 = 536100;
	public const int CAMPAIGN137 = 537100;
	public const int CAMPAIGN138 = 538100;
	public const int CAMPAIGN139 = 539100;
	public const int CAMPAIGN140 = 540100;
	public const int CAMPAIGN141 = 541100;
	public const int CAMPAIGN142 = 542100;
	public const int CAMPAIGN143 = 543100;
	public const int CAMPAIGN144 = 544100;
	public const int CAMPAIGN145 = 545100;
	public const int CAMPAIGN146 = 546100;
	public const int CAMPAIGN147 = 547100;
	public const int CAMPAIGN148 = 548100;
	public const int CAMPAIGN149 = 549100;
	public const int CAMPAIGN150 = 550100;
	public const int CAMPAIGN151 = 551100;
	public const int CAMPAIGN152 = 552100;
	public const int CAMPAIGN153 = 553100;
	public const int CAMPAIGN154 = 554100;
	public const int CAMPAIGN155 = 555100;
	public const int CAMPAIGN156 = 556100;
	public const int CAMPAIGN156R = 556101;
	public const int CAMPAIGN156R2 = 556102;
	public const int CAMPAIGN156SR = 556103;
	public const int CAMPAIGN157 = 557100;
	public const int CAMPAIGN157R = 557101;
	public const int CAMPAIGN158 = 558100;
	public const int CAMPAIGN158R = 558101;
	public const int CAMPAIGN159a = 559100;
	public const int CAMPAIGN159b = 559101;
	public const int CAMPAIGN159c = 559102;
	public const int CAMPAIGN160 = 560100;
	public const int CAMPAIGN160R = 560101;
	public const int CAMPAIGN160R2 = 560102;
	public const int CAMPAIGN160SR = 560103;
	public const int CAMPAIGN161 = 561100;
	public const int CAMPAIGN161R = 561101;
	public const int CAMPAIGN162 = 562100;
	public const int CAMPAIGN162R = 562101;
	public const int CAMPAIGN163 = 563100;
	public const int CAMPAIGN164 = 564100;
	public const int CAMPAIGN164R = 564101;
	public const int CAMPAIGN164R2 = 564102;
	public const int CAMPAIGN164SR = 564103;
	public const int CAMPAIGN165 = 565100;
	public const int CAMPAIGN166 = 566100;
	public const int CAMPAIGN166R = 566101;
	public const int CAMPAIGN167 = 567100;
	public const int CAMPAIGN167R = 567101;
	public const int CAMPAIGN168 = 568100;
	public const int CAMPAIGN168R = 568101;
	/// <summary>
	/// Same lettered layout: 569100 to 569103 for a to d.
	/// </summary>
	public const int CAMPAIGN169a = 569100;
	public const int CAMPAIGN169b = 569101;
	public const int CAMPAIGN169c = 569102;
	public const int CAMPAIGN169d = 569103;
	public const int CAMPAIGN170 = 570100;
	public const int CAMPAIGN170R = 570101;
	public const int CAMPAIGN171 = 571100;
	public const int CAMPAIGN171R = 571101;
	public const int CAMPAIGN171R2 = 571102;
	public const int CAMPAIGN171SR = 571103;
	public const int CAMPAIGN172 = 572100;
	public const int CAMPAIGN173 = 573100;
	public const int CAMPAIGN174 = 574100;
	public const int CAMPAIGN175 = 575100;
	public const int CAMPAIGN176 = 576100;
	public const int CAMPAIGN177 = 577100;
	public const int CAMPAIGN178 = 578100;
	public const int CAMPAIGN179 = 579100;
	public const int CAMPAIGN180 = 580100;
	public const int CAMPAIGN181 = 581100;
	public const int CAMPAIGN182 = 582100;
	public const int CAMPAIGN183 = 583100;
	public const int CAMPAIGN184 = 584100;
	public const int CAMPAIGN185 = 585100;
	public const int CAMPAIGN186 = 586100;
	public const int CAMPAIGN187 = 587100;
	public const int CAMPAIGN187R = 587101;
	public const int CAMPAIGN187R2 = 587102;
	public const int CAMPAIGN188 = 588100;
	public const int CAMPAIGN188R = 588101;
	public const int CAMPAIGN188R2 = 588102;
	public const int CAMPAIGN189 = 589100;
	public const int CAMPAIGN189R = 589101;
	public const int CAMPAIGN189R2 = 589102;
	public const int CAMPAIGN189SR = 589103;
	public const int CAMPAIGN189SR2 = 589104;
	/// <summary>
	/// SR3 lands on +5, the fifth variant listed after the base 589100.
	/// </summary>
	public const int CAMPAIGN189SR3 = 589105;
	public const int CAMPAIGN190 = 590100;
	public const int CAMPAIGN191 = 591100;
	public const int CAMPAIGN191R = 591101;
	public const int CAMPAIGN191R2 = 591102;
	public const int CAMPAIGN191R3 = 591103;
	public const int CAMPAIGN191SR = 591104;
	public const int CONQUEST = 601000;
	/// <summary>
	/// WELCOME1 and WELCOME2 differ by one at 703000 and 703001, the same +1 step used for campaign
	/// variants, while OPENING sits alone at 701000.
	/// </summary>
	public const int OPENING = 701000;
	public const int WELCOME1 = 703000;
	public const int WELCOME2 = 703001;
	/// <summary>
	/// PREMIUMR and PREMIUMSR occupy separate blocks, 801000 and 802000, rather than a base plus an
	/// offset.
	/// </summary>
	public const int PREMIUMR = 801000;
	public const int PREMIUMSR = 802000;
	/// <summary>
	/// ORB and EXORB repeat that separate-block pattern at 901000 and 902000.
	/// </summary>
	public const int ORB = 901000;
	public const int EXORB = 902000;
	/// <summary>
	/// SOUL is 1000000, the first seven-digit id; the following SOUL names count up by one from it
	/// to PLATINASOUL = 1000005, and SPECIALSOUL1 jumps to 1000101.
	/// </summary>
	public const int SOUL = 1000000;
	public const int BLACKSOUL = 1000001;
	public const int BRONZESOUL = 1000002;
	public const int SILVERSOUL = 1000003;
	public const int GOLDSOUL = 1000004;
	public const int PLATINASOUL = 1000005;
	public const int SPECIALSOUL1 = 1000101;
	/// <summary>
	/// The last five are eight-digit values 90000004 to 90000008, consecutive and above every other
	/// id here; 90000001 to 90000003 are not named in this class.
	/// </summary>
	public const int TEST_10REN = 90000004;
	public const int SHOKAI_R_KAKUTEI = 90000005;
	public const int KAISUU_GENTEI = 90000006;
	public const int BOXTEST1 = 90000007;
	public const int BOXTEST2 = 90000008;
}
