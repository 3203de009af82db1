-- Demo master data for the mask jobs (SaperionClient ... ABLAGE_SB): one company with branch and
-- subject group, a client, an order and a case file of that client, area/folder/register, two topics with
-- their subject's format rule.
-- psql "postgresql://dms:dms@127.0.0.1/dms" -f stubs/SaperionClient/scripts/masterdata.sql
delete from n_kzl_unternehmen where kzl_unt_id = 7;
insert into n_kzl_unternehmen (kzl_unt_id, kzl_unt_nr, kzl_unt_bez, sysindexstate) values (7, 'U07', 'Kanzlei Nord', 0);
delete from n_kzl_nl where kzl_nl_id = '71';
insert into n_kzl_nl (kzl_nl_id, kzl_nl_nr, kzl_nl_bez, kzl_unt_link, sysindexstate) values ('71', 'NL71', 'Niederlassung Kiel', '7', 0);
delete from n_kzl_sachgebiet where kzl_sg_id = '72';
insert into n_kzl_sachgebiet (kzl_sg_id, kzl_sg_nr, kzl_sg_bez, kzl_unt_link, sysindexstate) values ('72', 'SG72', 'Steuerberatung', '7', 0);
delete from n_mandant where mandant_id = 'M1001';
insert into n_mandant (mandant_id, mandant_nr, mandant_bez, mandant_gruppe, mandant_verantw, kzl_unt_id, kzl_unt_nr, kzl_nl_id, kzl_nl_nr, kzl_sg_id, kzl_sg_nr, sysindexstate)
values ('M1001', '1001', 'Hansen GmbH', 'GmbH', 'Petra Berg', 7, 'U07', '71', 'NL71', '72', 'SG72', 0);
delete from n_auftrag where auftrag_aj_nr = '2024 - 000017';
insert into n_auftrag (auftrag_aj_nr, auftrag_bez, auftrag_verantw, ra_akten_nr, mandant_id, mandant_nr, kzl_unt_id, kzl_unt_nr, kzl_nl_id, kzl_nl_nr, kzl_sg_id, kzl_sg_nr, sysindexstate)
values ('2024 - 000017', 'Jahresabschluss 2024', 'Jonas Wolf', '000123-2024/001:00', 'M1001', '1001', 7, 'U07', '71', 'NL71', '72', 'SG72', 0);
delete from n_akte where ra_akten_nr = '000123-2024/001:00';
insert into n_akte (ra_akten_nr, ra_rubrum, auftrag_aj_nr, auftrag_bez, mandant_id, mandant_nr, mandant_bez, kzl_unt_id, kzl_unt_nr, sysindexstate)
values ('000123-2024/001:00', 'Hansen ./. Meyer', '2024 - 000017', 'Jahresabschluss 2024', 'M1001', '1001', 'Hansen GmbH', 7, 'U07', 0);
delete from n_arp_bereich where arp_bereich_id = 5;
insert into n_arp_bereich (arp_bereich_id, arp_bereich_bez, sysindexstate) values (5, 'Steuern', 0);
delete from n_arp_ordner where arp_ordner_id = 50;
insert into n_arp_ordner (arp_ordner_id, arp_ordner_bez, arp_bereich_link, arp_bereich_bez, sysindexstate) values (50, 'Steuererklaerungen', 5, 'Steuern', 0);
delete from n_arp_register where arp_register_id = 500;
insert into n_arp_register (arp_register_id, arp_register_bez, arp_ordner_link, sysindexstate) values (500, 'Einkommensteuer', 50, 0);
delete from n_betreff_ext where betreff_ext = 'Einkommensteuer';
insert into n_betreff_ext (betreff_ext, wi_bez, formatregel, arp_bereich_id, arp_ordner_id, arp_register_id, sysindexstate)
values ('Einkommensteuer', 'ESt', 'BETREFF_EXT+" "+WI_BEZ', 5, 50, 500, 0);
delete from n_betreff_ext where betreff_ext = 'Lohnsteuer';
insert into n_betreff_ext (betreff_ext, wi_bez, formatregel, arp_bereich_id, arp_ordner_id, arp_register_id, sysindexstate)
values ('Lohnsteuer', 'LSt', 'WI_BEZ+" - "+BETREFF_EXT+" "+VJ', 5, 50, 500, 0);
